/*
 * Drives the newspaper panel, which has paged content plus news, name days, jobs, cinema and
 * theater sections. Each section is filled from localized keys through a start index kept in the
 * saved game info. Each Next method advances its index by a step, wraps it by the list size, and
 * refills the labels. Opening and closing run through a TweenScale, and TweenScaleFinished flips
 * the open flag and reports to InterfaceManager.
 */
using UnityEngine;

public class NewspaperManager : MonoBehaviour 
{
	#region STATIC FIELDS
	public static NewspaperManager instance;
	#endregion
	public bool newspaper;
	public UIPanel panel;
	public GameObject[] pages;
	public UIButton prevPageButton;
	public UIButton nextPageButton;
	/// <summary>
	/// The counts are the list sizes that indices wrap by. The steps are how far a Next call moves
	/// each index.
	/// </summary>
	public int numberOfNews = 30;
	public int nextNewsStep = 3;
	public int numberOfManNames = 30;
	public int numberOfWomanNames = 30;
	public int nextNameStep = 1;
	public int numberOfJobs = 12;
	public int nextJobsStep = 3;
	public int numberOfFilms = 30;
	public int nextFilmsStep = 6;
	public int numberOfSpectacles = 30;
	public int nextSpectaclesStep = 6;
	public int numberOfBooks = 30;
	public int nextBookStep = 6;
	public UILabel[] newsLabels;
	public UILabel todayNameDayLabel;
	public UILabel tomorrowNameDayLabel;
	public UILabel[] jobLocations;
	public UILabel[] jobPositions;
	public UILabel[] jobSalaries;
	public UILabel[] jobDescriptions;
	public UILabel[] filmLabels;
	public UILabel[] spectacleLabels;
	private int activePage;
	private TweenScale ts;
	/// <summary>
	/// Set while the scale tween runs, so toggles that arrive mid-animation are ignored.
	/// </summary>
	private bool tween;
	
	#region INITIALIZERS
	void Awake ( ) {
		instance = this;
		newspaper = false;	
		ts = panel.gameObject.GetComponent<TweenScale> ( );
	}
	
	void Start()
	{
	}
    
	void Update ( ) {
		
	}
	#endregion
	
	// POKAZ GAZETKE
	private void InitNewspaper ( ) {
		// Opening always starts on the first page and rebuilds every section from the saved
		// indices.
		activePage = 0;
		InitNews ( );
		InitNameDay ( );
		InitJobs ( );
		InitCinemaRepertoire ( );
		InitTheaterRepertoire ( );
		ShowActivePage ( );
		ValidateButtons ( );
	}

	// TWEEN
	public void ToogleNewspaper ( ) {
		if ( !tween ) {
			ts.Toggle ( );
			tween = true;
			// The newspaper flag still reads false while opening, because it flips only when the
			// tween ends, so the content is filled before the panel appears.
			if ( !newspaper ) {
				InitNewspaper ( );
			}
		}
	}

	public void TweenScaleFinished ( ) {
		// Only the finished tween changes the open state. Opening then ends the interface
		// transition, and closing reports the hidden window.
		newspaper = !newspaper;
		tween = false;
		if(newspaper)
		{
			InterfaceManager.instance.EndTransition();
		}
		else
		{
			InterfaceManager.instance.FinishedHidingWindow();
		}
	}
	
	public void NextPage ( ) {
		GameSoundsManager.instance.PlaySound("buttonClick", 0.0f, false);
		// The index stays in range only because ValidateButtons disables Next on the last page and
		// Prev on the first.
		activePage += 1;
		ShowActivePage ( );
		ValidateButtons ( );
	}
	
	public void PrevPage ( ) {
		GameSoundsManager.instance.PlaySound("buttonClick", 0.0f, false);
		activePage -= 1;
		ShowActivePage ( );
		ValidateButtons ( );
	}

	private void ShowActivePage ( ) {
		for ( int i=0; i<pages.Length; i++ ) {
			// Exactly one page, the one at activePage, stays active.
			if ( i == activePage ) { pages[i].SetActive ( true ); } else { pages[i].SetActive ( false ); }
		}
	}

	private void ValidateButtons ( ) {
		// NEXT
		if ( activePage == pages.Length - 1 ) {
			nextPageButton.isEnabled = false;
		} else {
			nextPageButton.isEnabled = true;
		}
		// PREV
		if ( activePage == 0 ) {
			prevPageButton.isEnabled = false;
		} else {
			prevPageButton.isEnabled = true;
		}
	}


	private void InitNews ( ) {
		for ( int i=0; i<newsLabels.Length; i++ ) {
			// Labels show consecutive entries that wrap around. For example, with index 28, 30
			// news items and 4 labels, the keys used are 28, 29, 0 and 1.
			int index = ( DataManager.instance.gc.info.currentNewsIndex + i ) % numberOfNews;
			newsLabels[i].text = Localization.Get("NP_NEWS_" + index);
		}
	}

	public void NextNews ( ) {
		// Adds the step, then wraps: 28 + 3 = 31, and 31 % 30 = 1.
		DataManager.instance.gc.info.currentNewsIndex += nextNewsStep;
		DataManager.instance.gc.info.currentNewsIndex %= numberOfNews;
		InitNews ( );
	}

	/// <summary>
	/// Each name comes from its own index; tomorrow wraps each list by its own size, e.g. index 29
	/// of 30 gives 0.
	/// </summary>
	private void InitNameDay ( ) {
		todayNameDayLabel.text = ( Localization.Get ( "NAME_MAN_" + ( DataManager.instance.gc.info.currentManNameDayIndex ) ) ) + ", " + ( Localization.Get ( "NAME_WOMAN_" + ( DataManager.instance.gc.info.currentWomanNameDayIndex ) ) );
		tomorrowNameDayLabel.text = ( Localization.Get ( "NAME_MAN_" + ( ( DataManager.instance.gc.info.currentManNameDayIndex + 1 ) % numberOfManNames ) ) ) + ", " + ( Localization.Get ( "NAME_WOMAN_" + ( ( DataManager.instance.gc.info.currentWomanNameDayIndex + 1 ) % numberOfWomanNames ) ) );
	}
	
	public void NextNameDay ( ) {
		// Both name indices advance by the same step before the labels are rebuilt.
		DataManager.instance.gc.info.currentManNameDayIndex += nextNameStep;
		DataManager.instance.gc.info.currentManNameDayIndex %= numberOfManNames;
		DataManager.instance.gc.info.currentWomanNameDayIndex += nextNameStep;
		DataManager.instance.gc.info.currentWomanNameDayIndex %= numberOfManNames;
		InitNameDay ( );
	}

	private void InitJobs ( ) {
		for ( int i=0; i<jobLocations.Length; i++ ) {
			// Wraps by numberOfJobs as NextJobs does, within PWGlobal's job tables.
			int index = ( DataManager.instance.gc.info.currentJobIndex + i ) % numberOfJobs;
			// The same index selects the building, position, salary and description, so all
			// PWGlobal job tables must hold at least numberOfJobs rows. Position and salary read
			// column 0.
			jobLocations[i].text = Localization.Get ( PWGlobal.BuildingsWithWork[index] );
			jobPositions[i].text = ( Localization.Get ( "NP_POSITION" ) ) + ( " [i]" + Localization.Get ( PWGlobal.PositionType[index, 0] ) + "[/i]" );
			jobSalaries[i].text = ( Localization.Get ( "STAT_MONEY_PER_HOUR" ) ) + ( " [i]" + PWGlobal.Salary[index, 0] + "[/i]" );
			jobDescriptions[i].text = ( Localization.Get ( "NP_JOB_DESC_" + index ) );
		}
	}

	public void NextJobs ( ) {
		DataManager.instance.gc.info.currentJobIndex += nextJobsStep;
		DataManager.instance.gc.info.currentJobIndex %= numberOfJobs;
		InitJobs ( );
	}

	private void InitCinemaRepertoire ( ) {
		for ( int i=0; i<filmLabels.Length; i++ ) {
			int index = ( DataManager.instance.gc.info.currentFilmIndex + i ) % numberOfFilms;
			// Each entry is a bold film title followed by a localized price label and the ticket
			// price for the same index.
			filmLabels[i].text = "[b]" + ( Localization.Get ( "CINEMA_FILM_" + index ) ) + "[/b] - "+ ( Localization.Get ( "NP_PRICE" ) ) + ( " " + PWGlobal.CinemaTicketPrice[index] );
        }
	}

	public void NextCinemaRepertoire ( ) {
		DataManager.instance.gc.info.currentFilmIndex += nextFilmsStep;
		DataManager.instance.gc.info.currentFilmIndex %= numberOfFilms;
		DataManager.instance.gc.info.setNewFilmIndex = 0;
		InitCinemaRepertoire ( );
	}

	private void InitTheaterRepertoire ( ) {
		for ( int i=0; i<spectacleLabels.Length; i++ ) {
			int index = ( DataManager.instance.gc.info.currentSpectacleIndex + i ) % numberOfSpectacles;
			spectacleLabels[i].text = "[b]" + ( Localization.Get ( "THEATER_SPECTACLE_" + index ) ) + "[/b] - " + ( Localization.Get ( "NP_PRICE" ) ) + ( " " + PWGlobal.TheaterTicketPrice[index] );
        }
	}

	public void NextTheaterRepertoire ( ) {
		DataManager.instance.gc.info.currentSpectacleIndex += nextSpectaclesStep;
		DataManager.instance.gc.info.currentSpectacleIndex %= numberOfSpectacles;
		DataManager.instance.gc.info.setNewSpectacleIndex = 0;
		InitTheaterRepertoire ( );
	}
	
	/// <summary>
	/// Unlike the other Next methods, this one refreshes no labels. It only advances and wraps the
	/// saved book index.
	/// </summary>
	public void NextBook() 
	{
		DataManager.instance.gc.info.currentBookIndex += nextBookStep;
		DataManager.instance.gc.info.currentBookIndex %= numberOfBooks;
		DataManager.instance.gc.info.setNewBookIndex = 0;
	}

}
