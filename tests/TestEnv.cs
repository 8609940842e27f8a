using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics (the engine's objects, ServiceFactory, PlayerPrefs): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Base class of the tests: each starts on a fresh engine with an empty persistent folder.</summary>
public abstract class GameTest
{
	protected GameTest()
	{
		EngineLoop.Reset();
		string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Application.persistentDataPath = dir;
		PreviewLabs.PlayerPrefs.DeleteAll();
		TaskService.ResetTaskService();
		// No test reaches the server address the code names: it points at this machine.
		GaltaLorService.IP = "127.0.0.1";
		GaltaLorService.HTTP_IP = "http://127.0.0.1/";
	}

	/// <summary>A screen's stand-in tree: a node with a label and six such children, depth levels down.</summary>
	protected static GameObject LabelTree(string name, int depth)
	{
		GameObject node = new GameObject(name);
		node.AddComponent<UILabel>();
		for (int i = 0; depth > 0 && i < 6; i++)
			LabelTree(i.ToString(), depth - 1).transform.parent = node.transform;
		return node;
	}
}
