/*
 * Builds random background ponies for five areas: city, park, entertainment center, ponds and
 * forest. Each area gets its own configurable count. GenerateRandomPony rolls the sex, name, age,
 * traits, talk topics, body parts and colors from PWGlobal tables and this component's color
 * arrays, then bakes a look string. Ids come from a counter that Start sets to 1.
 */
using UnityEngine;

public class PonyAIGenerator : MonoBehaviour 
{
	#region STATIC FIELDS
	public static PonyAIGenerator instance;
	#endregion

	public Color[] furColors;
	public Color[] hairColors;
	public Color[] tailColors;
	public Color[] glassesColors;
	public int poniesAICityAmount = 10;
	public int poniesAIParkAmount = 10;
	public int poniesAIEntCenterAmount = 10;
	public int poniesAIPondsAmount = 10;
	public int poniesAIForestAmount = 10;
	/// <summary>
	/// This is the next automatic id. It rises by one each time a pony is generated with id -1.
	/// </summary>
	private int nextID;
	
	#region INITIALIZERS
	void Awake ( ) {
		instance = this;
	}
	
	void Start ( ) {
		nextID = 1;
	}
	
	void Update ( ) {
		
	}
	#endregion
	
	/// <summary>
	/// Ids keep rising across calls because nextID is only reset in Start.
	/// </summary>
	public PoniesAI GeneratePonies ( System.DateTime birth ) {
		PoniesAI p = new PoniesAI ( );
		
		// Every group gets new ids in order, city first, and all ponies share the given birth
		// date.
		PonyAI[] poniesAICityTemp = new PonyAI[poniesAICityAmount];
		for ( int i=0; i<poniesAICityTemp.Length; i++ ) {
			poniesAICityTemp[i] = GenerateRandomPony ( -1, birth );
		}
		
		PonyAI[] poniesAIParkTemp = new PonyAI[poniesAIParkAmount];
		for ( int i=0; i<poniesAIParkTemp.Length; i++ ) {
			poniesAIParkTemp[i] = GenerateRandomPony ( -1, birth );
		}
		
		PonyAI[] poniesAIEntCenterTemp = new PonyAI[poniesAIEntCenterAmount];
		for ( int i=0; i<poniesAIEntCenterTemp.Length; i++ ) {
			poniesAIEntCenterTemp[i] = GenerateRandomPony ( -1, birth );
		}
		
		PonyAI[] poniesAIPondsTemp = new PonyAI[poniesAIPondsAmount];
		for ( int i=0; i<poniesAIPondsTemp.Length; i++ ) {
			poniesAIPondsTemp[i] = GenerateRandomPony ( -1, birth );
		}
		
		PonyAI[] poniesAIForestTemp = new PonyAI[poniesAIForestAmount];
		for ( int i=0; i<poniesAIForestTemp.Length; i++ ) {
			poniesAIForestTemp[i] = GenerateRandomPony ( -1, birth );
		}
		
		p.poniesAICity = poniesAICityTemp;
		p.poniesAIPark = poniesAIParkTemp;
		p.poniesAIEntCenter = poniesAIEntCenterTemp;
		p.poniesAIPonds = poniesAIPondsTemp;
		p.poniesAIForest = poniesAIForestTemp;
		
		return p;
	}
	
	public PonyAI GenerateRandomPony ( int id, System.DateTime birth ) {
		PonyAI p = new PonyAI ( );
		// ID
		if(id == -1) {
			p.id = nextID;
			nextID++;
		}
		else {
			p.id = id;
		}
		
		// SEX
		p.sex = Random.Range ( 0, 2 );
		// NAME
		if ( p.sex == 0 ) {
			// Integer Random.Range excludes its maximum, so sex is 0 or 1 and selects the female
			// or male name table.
			p.name = PWGlobal.FemaleNames[ Random.Range ( 0, PWGlobal.FemaleNames.Length ) ];
		} else {
			p.name = PWGlobal.MaleNames[ Random.Range ( 0, PWGlobal.MaleNames.Length ) ];
		}
		
		// The start age is 12 to 19, and the current age begins equal to it.
		p.startAge = Random.Range ( 12, 20 );
		// AGE
		p.age = p.startAge;
		// BIRTHDAY
		p.birthday = birth;
		// ASPIRATIONS
		p.aspirations = PWGlobal.Aspirations[ Random.Range ( 0, PWGlobal.Aspirations.Length ) ];
		// OCCUPATION
		p.occupation = Random.Range ( 0, PWGlobal.Occupation.Length );
		// MARITAL STATUS
		p.maritalStatus = PWGlobal.MaritalStatus[ Random.Range ( 0, PWGlobal.MaritalStatus.Length ) ];
		// LIKES TO TALK ABOUT
		System.Collections.Generic.List<string> topicPool = new System.Collections.Generic.List<string>();
		for(int i = 0; i < PWGlobal.Topics.Length; i++){
			topicPool.Add(PWGlobal.Topics[i]);
		}
		// The amount is 2 to 4, but the loop runs to amount inclusive, so 3 to 5 topics are
		// chosen. For example, an amount of 2 picks three topics, with commas after the first two.
		int likesToTalkAmount = Random.Range (2, 5);
		string likesToTalk = string.Empty;
		for ( int i=0; i<=likesToTalkAmount; i++ ) {
			int index = Random.Range( 0, topicPool.Count );
			likesToTalk += topicPool[index];
			// Removing each pick prevents repeats, and the dislikes below are drawn from what
			// remains, so no topic is both liked and disliked. Topics needs at least 10 entries
			// for two rolls of up to 5.
			topicPool.RemoveAt(index);
			if ( i != likesToTalkAmount ) {
				likesToTalk += ",";
			}
		}
		p.likesToTalkAbout = likesToTalk;
		// DOESN'T LIKE TO TALK ABOUT
		int doesntLikeToTalkAmount= Random.Range (2, 5);
		string doesntLikeToTalk = string.Empty;
		for ( int i=0; i<=doesntLikeToTalkAmount; i++ ) {
			int index = Random.Range( 0, topicPool.Count );
			doesntLikeToTalk += topicPool[index];
			topicPool.RemoveAt(index);
			if ( i != doesntLikeToTalkAmount ) {
				doesntLikeToTalk += ",";
			}
		}
		p.doesntLikeToTalkAbout = doesntLikeToTalk;
		// FUR
		p.fur = p.sex;
		// HAIR
		if ( p.sex == 0 ) {
			// Sex 0 gets hair 0–4, and other ponies get 5–9.
			p.hair = Random.Range ( 0, 5 );
		} else {
			p.hair = Random.Range ( 5, 10 );
		}		
		// TAIL
		p.tail = Random.Range ( 0, 5 );
		// BLANKET
		p.blanket = Random.Range ( -1, 5 );
		// CILIA
		if ( p.sex == 0 ) {
			// A value of -1 means the part is hidden. The same holds for the blanket, glasses and
			// tattoo, whose rolls of Random.Range(-1, 5) give -1 to 4.
			p.cilia = 0;
		} else {
			p.cilia = -1;
		}
		
		// GLASSES
		p.glasses = Random.Range ( -1, 5 );
		// TATTOO
		p.tattoo = Random.Range ( -1, 5 );
		p.eyes = 0;
		
		// FUR COLOR
		p.furColor = furColors[ Random.Range ( 0, furColors.Length ) ];
		// HAIR COLOR
		p.hairColor = hairColors[ Random.Range ( 0, hairColors.Length ) ];
		// TAIL COLOR
		p.tailColor = tailColors[ Random.Range ( 0, tailColors.Length ) ];
		// GLASSES COLOR
		p.glassesColor = glassesColors[ Random.Range ( 0, glassesColors.Length ) ];
		
		// The look string is built last, once every field it may read has been set.
		p.customizedPonyLook = PWUtilities.CreateCustomizedPonyLook ( p );
		return p;
	}
}
