using UnityEngine;
using Xunit;

// The stand-in's state is static, so the tests run one at a time, each from a fresh state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest
{
	protected EngineTest ()
	{
		Engine.Reset();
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
