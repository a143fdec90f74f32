using UnityEngine;
using Xunit;

// The stand-in's state is static, so the tests run one at a time, each from a fresh state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest
{
	protected EngineTest ()
	{
		Engine.Reset();
		Levels.Register();
		UserOptions.playerName = UserOptions.gameName = null;
	}

	protected static void Load (string level)
	{
		Application.LoadLevel(level);
		Frames(2);
	}

	protected static void Click (string text)
	{
		// GUI.Pressed fires the first button or toggle drawn with this exact text, then clears the
		// click.
		Engine.click = text;
		Frames(2);
	}

	protected static void Type (string label, string text)
	{
		// TextField takes this text only when the last Label drawn before it had this label's
		// text.
		Engine.typeLabel = label;
		Engine.typeText = text;
		Frames(2);
	}

	protected static bool Shows (string text)
	{
		return Engine.drawn.Exists(drawn => drawn.text == text);
	}

	protected static T Make<T> (string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	protected static void Frames (int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}
}
