/// <summary>
/// One piece a character can wear, known by its name, "&lt;character&gt;_&lt;category&gt;_&lt;n&gt;" (e.g.
/// "pony_hair_5"). The generated material of the piece carries the same name.
/// </summary>
public class CharacterElement {

	public string name;
	
	public CharacterElement (string name) {
		this.name = name;
	}
}
