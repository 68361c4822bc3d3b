using UnityEngine;

public class MyDoNotDestroyOnLoad : MonoBehaviour {

    public MyDoNotDestroyOnLoad()
    {
    }
    /// <summary>
    /// Keeps this GameObject alive across later scene loads.
    /// </summary>
    void Start()
    {
            DontDestroyOnLoad(gameObject);
    }

	
	// Update is called once per frame
	void Update () {
	
	}
}
