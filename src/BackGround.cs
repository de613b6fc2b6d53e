/*
 * Scrolls two tiles carrying the same sprite leftward each frame and leapfrogs them, so one sits
 * distanceX to the right of the other and the strip never ends. Through the static instance, other
 * code can swap the sprite on both tiles at once.
 */
using UnityEngine;

public class BackGround : MonoBehaviour
{
	public GameObject bg; 
	public GameObject bg1;

	private SpriteRenderer sbg;
	private SpriteRenderer sbg1;

	public int maxBackground = 1;

	public static BackGround instance = null;

	private float distanceX = 19.2f;
	private int currentBg = 1;

	public float localRate = 1;

	void Awake()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			GameObject.Destroy(this.gameObject);
		}
		sbg = bg.GetComponent<SpriteRenderer> ();
		sbg1 = bg1.GetComponent<SpriteRenderer> ();
	}

	// Update is called once per frame
	void Update ()
	{
		// The shift is applied per frame, with no Time.deltaTime factor.
		Vector3 delta = new Vector3 (Config.heroMovingSpeed * Config.platformRate * localRate, 0, 0);

		bg.transform.position -= delta;
		bg1.transform.position -= delta;

		// Once a tile's x drops below 0, the other tile is placed 19.2 units to its right. For
		// example, bg at -0.1 puts bg1 at 19.1.
		if (bg.transform.position.x < 0) {
			bg1.transform.position = new Vector3 (bg.transform.position.x + distanceX, bg.transform.position.y, bg.transform.position.z);
		}

		if (bg1.transform.position.x < 0) {
			bg.transform.position = new Vector3 (bg1.transform.position.x + distanceX, bg.transform.position.y, bg.transform.position.z);
		}
	}

    public void changeBackground ()
    {
		currentBg += 1;
		// Cycles 1 up to maxBackground, then back to 0, loading the sprite named bg0, bg1 and so
		// on from Resources.
		if (currentBg > maxBackground) {
			currentBg = 0;
		}

		string bgName = "bg" + currentBg.ToString ();
		Sprite sprite = Resources.Load (bgName, typeof(Sprite)) as Sprite;
        sbg.sprite = sprite;
        sbg1.sprite = sprite;
    }

	public void setBackground (int bgIndex)
	{
        int index = bgIndex;

        // Index 0 leaves the sprite unchanged. An index above the maximum wraps by modulo: with
        // maxBackground 5, index 7 gives 2 and index 10 gives 0. Sprites load from the bg/ folder,
        // unlike changeBackground.
        if (index == 0) return;
		if (index > maxBackground) {
			index = index % maxBackground;
		}

		string bgName = "bg/" + index.ToString ();

		Sprite sprite = Resources.Load (bgName, typeof(Sprite)) as Sprite;
		sbg.sprite = sprite;
		sbg1.sprite = sprite;
	}

}
