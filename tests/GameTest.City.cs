using UnityEngine;

/// <summary>
/// Going places as a user does: walking into an exit or a door, out of the farm to the city, and
/// up to one of the city's ponies to talk.
/// </summary>
public abstract partial class GameTest
{
	/// <summary>The pony walks into a trigger (an exit or a door), as the physics engine tells it.</summary>
	protected static void Enter(string trigger)
	{
		Find(trigger).SendMessage("OnTriggerEnter", Find("Pony0").GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Frames until the location's level has loaded and the game there has started.</summary>
	protected static void Arrive(string location)
	{
		StepUntil(() => Application.loadedLevelName == PWGlobal.Location[location] && !LoadingManager.instance.loading, 30f, location);
	}

	/// <summary>Out of the farm by its exit into the city, until the game there has started.</summary>
	protected static void ToTheCity()
	{
		Enter("Teleports/Exit0");
		Arrive("CITY");
	}

	/// <summary>A walk up to the city's AI pony i, a click on it, until the dialog is open.</summary>
	protected static void TalkTo(int i)
	{
		GameObject ai = Find("AIPonies/PonyAI" + i);
		Vector3 near = ai.transform.position + new Vector3(0, 0, -6);
		Click("Ground", near);
		StepUntil(() => Vector3.Distance(Find("Pony0").transform.position, near) < 0.5f, 30f, "walk");
		Host.Click(ai);
		StepUntil(() => DialogManager.instance.dialog, 30f, "dialog");
	}

	/// <summary>A line of the open category, until its bubbles are over.</summary>
	protected static void Say(int category, string line)
	{
		Click("UI/Dialog/Content/Scroll/" + category + "/" + category + "-" + line);
		StepUntil(() => !DialogManager.instance.action, 10f, "end of " + line);
	}
}
