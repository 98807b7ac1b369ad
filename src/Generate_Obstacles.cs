using UnityEngine;

/// <summary>
/// Places a round's pipes ahead of the creature and moves them toward it while the round runs.
/// </summary>
public class Generate_Obstacles : MonoBehaviour
{
	private static Generate_Obstacles _instance;

	public float pipe_distance = 3f, pipe_speed = 2f;

	/// <summary>
	/// Lazily looks up the scene instance on first use and caches it.
	/// </summary>
	public static Generate_Obstacles SharedInstance
	{
		get
		{
			if(_instance==null){
				_instance=FindObjectOfType(typeof(Generate_Obstacles)) as Generate_Obstacles;
			}
			return _instance;
		}
	}

	void Update() {
		if (Spider_Script.tap && Spider_Script.call_generate_once == false) {
			Generate();
		}
		if (Spider_Script.tap && Spider_Script.spider_hit == false) {
			for (int i = 1; i <= 5; i++) {
				foreach (GameObject pipe in GameObject.FindGameObjectsWithTag("pipes" + i)) {
					pipe.transform.position = pipe.transform.position + new Vector3(-pipe_speed * Time.deltaTime, 0, 0);
				}
			}
		}
	}

	/// <summary>
	/// One pipe pair a tag, pipes1 to pipes5, each further ahead and at its own height. Returns
	/// false, which re-arms GameManager.animationPlay for the next crash.
	/// </summary>
	public bool Generate() {
		Spider_Script.call_generate_once = true;
		Vector3 start = GameManager.spider.transform.position;
		for (int i = 1; i <= 5; i++) {
			GameObject pipe = new GameObject("pipes" + i);
			pipe.tag = "pipes" + i;
			pipe.transform.position = start + new Vector3(pipe_distance * (i + 1), (i % 3 - 1) * 0.5f, 0);
		}
		return false;
	}
}
