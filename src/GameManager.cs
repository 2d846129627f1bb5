/*
 * Holds game progress that lasts across scene loads: one instance is kept as a static singleton,
 * and other scripts read and write its memory flags, stairs flag and saved player position.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public static GameManager instance = null;

	private int levels = 5;
	public bool[] isGoodMemory;
	public bool[] isDone;
	public bool isMemory;
	public bool stairs = true;
	public Vector3 lastPosition;

	public Image intro;

	void Start() {
		
		intro.gameObject.SetActive(true);

	}

	void Awake () 
	{
		isMemory = false;		
		lastPosition = new Vector3(-5f, 0f, -2f);
		if (instance == null)
			instance = this;
		else if (instance != this)
			Destroy(gameObject);

		DontDestroyOnLoad(gameObject);
		// Both arrays get five slots, so valid indices are 0 to 4.
		isGoodMemory = new bool[levels];
		isDone = new bool[levels];
		for(int i = 0; i < levels; i++) {
			isGoodMemory[i] = false;
			isDone[i] = false;
		}
	}
}
