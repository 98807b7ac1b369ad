using UnityEngine;

/// <summary>
/// The game's scene, built as Unity loads it: the objects, names, tags and components that the
/// scripts look up.
/// </summary>
public static class Scene
{
	public static GameObject Build() {
		new GameObject("Main Camera");
		GameObject spider = new GameObject("fly_monster");
		spider.tag = "spider";
		spider.AddComponent<Rigidbody>().isKinematic = true;
		spider.AddComponent<Animation>();
		// The camera becomes child 5 when a view attaches it; child 1 is the body's renderer.
		for (int i = 0; i < 5; i++) {
			new GameObject("part" + i).transform.parent = spider.transform;
		}
		spider.transform.GetChild(1).gameObject.AddComponent<SkinnedMeshRenderer>();
		spider.AddComponent<Spider_Script>();
		new GameObject("Sound_Manager").AddComponent<AudioSource>();
		new GameObject("Bgsound_Manager").AddComponent<AudioSource>();
		new GameObject("Floor").AddComponent<AudioSource>();
		GameObject ads = new GameObject("Ads");
		ads.AddComponent<AudioSource>();
		ads.AddComponent<AdmofiAndroidManager>();
		new GameObject("Maountain_01").AddComponent<MountainRotate_Script>().enabled = false;
		GameObject game = new GameObject("Game");
		game.AddComponent<InteractiveConsole>();
		game.AddComponent<Generate_Obstacles>();
		game.AddComponent<PhotoPicker>();
		new GameObject("Push").AddComponent<PushController>();
		game.AddComponent<GameManager>();
		return spider;
	}
}
