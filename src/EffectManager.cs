/*
 * One shared effects player for the scene. Awake keeps the first instance and destroys later
 * copies. Start allocates a five-slot ring of explosions that showBomp0 fills as needed and reuses
 * in turn. showCoinEffect restarts one object already in the scene. showManyBomp chains ten
 * delayed explosions scattered around one point.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    public static EffectManager instance = null;

    public GameObject bomp0; //1-2 explosion smoke

    public GameObject coinEffect;


    private int bomp0Index = 0;
    private GameObject[] bomps0;


    private int bompMax = 5;
    private Vector3 manyBompPos;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);
    }


    void Start()
    {
        bomps0 = new GameObject[bompMax];

    }

    /// <summary>
    /// Needs Start to have run. The slot is turned off and on and its particles cleared before
    /// Play, so a reused explosion restarts from the beginning, with z forced to -1. After five
    /// calls the index wraps, so the sixth explosion reuses the first one's object.
    /// </summary>
    public void showBomp0(Vector3 pos)
    {
        if (bomps0[bomp0Index] == null)
        {
            bomps0[bomp0Index] = Instantiate(bomp0, pos, Quaternion.identity);
        }

        GameObject bomp0_instance = bomps0[bomp0Index];
        bomp0_instance.SetActive(false);
        bomp0_instance.GetComponent<Renderer>().enabled = false;

        bomp0_instance.transform.position = new Vector3(pos.x, pos.y, -1);
        bomp0_instance.SetActive(true);

        bomp0_instance.GetComponent<Renderer>().enabled = true;
        ParticleSystem p = bomp0_instance.GetComponent<ParticleSystem>();
        p.GetComponent<Renderer>().sortingLayerName = "Foreground";
        p.Clear(true); p.Play();

        bomp0Index++;
        if (bomp0Index >= bompMax)
        {
            bomp0Index = 0;
        }
    }

    /// <summary>
    /// Calls land at 0, 0.2 … 1.8 s. manyBompPos is shared, so a second call inside that window
    /// moves the remaining explosions to the new point.
    /// </summary>
    public void showManyBomp(Vector3 pos)
    {
        manyBompPos = pos;
        for (int i = 0; i < 10; i++)
        {
            Invoke("showRandomBomp", i * 0.2f);
        }
    }

    public void showRandomBomp()
    {
        SoundManager.getInstance().playExploise();
        float randomPosX = Random.Range(manyBompPos.x - 2, manyBompPos.x + 2);
        float randomPosY = Random.Range(manyBompPos.y - 2, manyBompPos.y + 2);

        showBomp0(new Vector3(randomPosX, randomPosY, -1));
    }


    /// <summary>
    /// Only one coin effect exists, so a new pickup cuts off the previous one.
    /// </summary>
    public void showCoinEffect(Vector3 pos)
    {
        coinEffect.SetActive(false);
        coinEffect.GetComponent<Renderer>().enabled = false;

        coinEffect.transform.position = pos;
        coinEffect.SetActive(true);
        coinEffect.GetComponent<Renderer>().enabled = true;
        ParticleSystem p = coinEffect.GetComponent<ParticleSystem>();
        p.Clear(true); p.Play();
    }

}
