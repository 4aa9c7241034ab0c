/*
 * Fills the cinema, theater and library listings when the scene starts. Slot i shows item (stored
 * current index + i) mod 30, sets its localized title, stores the same key on the parent's
 * BuildingButtonData and shows the price from the matching PWGlobal table. Awake publishes the
 * static instance so other code can call the setters again.
 */
using UnityEngine;

public class RepertoireManager : MonoBehaviour {
	public static RepertoireManager instance;
	
	//CINEMA
	public UILabel[] titleCinema;
	public UILabel[] priceCinema;
	
	//THEATER
	public UILabel[] titleTheater;
	public UILabel[] priceTheater;
	
	//LIBRARY
	public UILabel[] titleLibrary;
	public UILabel[] priceLibrary;
	
	void Awake(){
		instance = this;
	}

	void Start () {
		SetCinemaTitle();
		SetTheaterTitle();
		SetLibraryTitle();
	}
	
	//CINEMA
	public void SetCinemaTitle(){
		for(int i = 0; i < titleCinema.Length; i++){
			// For example, currentFilmIndex 28 with three slots shows films 28, 29 and 0. Each
			// price array needs at least as many labels as its title array, and each PWGlobal
			// price table needs 30 entries.
			var num = (DataManager.instance.gc.info.currentFilmIndex + i) % 30;
			titleCinema[i].text = Localization.Get("CINEMA_FILM_"+num);
			titleCinema[i].transform.parent.GetComponent<BuildingButtonData>().nameKey = "CINEMA_FILM_" + num;
			
			priceCinema[i].text = PWGlobal.CinemaTicketPrice[num].ToString();
		}
	}
	
	//THEATER
	public void SetTheaterTitle(){
		for(int i = 0; i < titleTheater.Length; i++){
			var num = (DataManager.instance.gc.info.currentSpectacleIndex + i) % 30;
			titleTheater[i].text = Localization.Get("THEATER_SPECTACLE_"+num);
			titleTheater[i].transform.parent.GetComponent<BuildingButtonData>().nameKey = "THEATER_SPECTACLE_" + num;

			priceTheater[i].text = PWGlobal.TheaterTicketPrice[num].ToString();
		}
	}
	
	//LIBRARY
	public void SetLibraryTitle(){
		for(int i = 0; i < titleLibrary.Length; i++){
			var num = (DataManager.instance.gc.info.currentBookIndex + i) % 30;
			titleLibrary[i].text = Localization.Get("LIBRARY_BOOK_"+num);
			titleLibrary[i].transform.parent.GetComponent<BuildingButtonData>().nameKey = "LIBRARY_BOOK_" + num;

			priceLibrary[i].text = PWGlobal.LibraryBookPrice[num].ToString();
		}
	}
}
