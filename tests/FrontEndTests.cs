using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FrontEndTests
{
	// E1: the spawner makes the persistent object once, and it survives scene loads.
	[Fact]
	public void PersistantObjectSpawnerMakesOneObjectThatSurvivesLoads()
	{
		Host.Reset();
		GameObject prefab = Host.MakePrefab("PersistantGameObject");
		prefab.AddComponent<PersistantObjScript>();
		Host.RegisterScene("MenuScene", () => new GameObject("PersistantObjectSpawner").AddComponent<PersistantObjectSpawner>().PersistantPrefab = prefab);
		Host.RegisterScene("Other", () => new GameObject("Thing"));
		Application.LoadLevel("MenuScene");
		Host.Frame(0.02f);
		Host.Frame(0.02f);
		Host.Frame(0.02f);
		Assert.NotNull(GameObject.Find("PersistantGameObject(Clone)"));
		Assert.Null(GameObject.Find("PersistantObjectSpawner"));

		Application.LoadLevel("Other");
		Host.Frame(0.02f);
		Application.LoadLevel("MenuScene");
		Host.Frame(0.02f);
		Host.Frame(0.02f);
		Host.Frame(0.02f);
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "PersistantGameObject(Clone)");
	}
}
