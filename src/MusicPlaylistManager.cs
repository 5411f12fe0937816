/*
 * Keeps a single music player across scene loads. A duplicate created by a later scene destroys
 * itself in Awake. The surviving player starts on a random clip from musicbg, then plays the rest
 * of the array in order, wrapping back to the first clip after the last.
 */
using UnityEngine;

public class MusicPlaylistManager : MonoBehaviour
{

    public AudioClip[] musicbg;


    private int trackIndex;
	public bool muted;

    /// <summary>
    /// The setter is empty, so instance is set only in Awake.
    /// </summary>
    public static MusicPlaylistManager Instance
    {
        get { return instance; }
        set
        {
        }
    }

    /// <summary>
    /// Our one instance of audioSource for this options class
    /// </summary>
    public AudioSource audioSource { get; private set; }

	void Awake()
	{

		// A second copy, such as one from reloading the scene that holds this object, is removed
		// before it can start playing.
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		else
		{
			instance = this;
		}

		audioSource = GetComponent <AudioSource>();

		// Keeps this object alive through scene changes so the music continues.
		DontDestroyOnLoad(this.gameObject);


	}
	// Use this for initialization
	void Start ()
	{
        // The int overload excludes the upper bound, so the index runs from 0 to Length-1.
        trackIndex = Random.Range(0,musicbg.Length);
        GetComponent<AudioSource>().clip = musicbg[trackIndex];
        GetComponent<AudioSource>().Play();
	}

	// Update is called once per frame
	void Update ()
	{

        if (!GetComponent<AudioSource>().isPlaying)
        {
            // With three clips, index 2 wraps back to 0, and any other index advances by one.
            if(trackIndex != musicbg.Length - 1)
            {
                trackIndex++;
                 GetComponent<AudioSource>().clip = musicbg[trackIndex];
                 GetComponent<AudioSource>().Play();
            }
            else
            {
                trackIndex = 0;
                GetComponent<AudioSource>().clip = musicbg[trackIndex];
                GetComponent<AudioSource>().Play();
            }
            
           
        }
	}
    private static MusicPlaylistManager instance = null;
}
