/*
 * Each frame, samples 1024 spectrum bins from audio channel 0. It then eases each visualizer
 * object's Y scale toward ten times its own bin, capped at 1.5.
 */
using UnityEngine;

public class Audio_Vizualization : MonoBehaviour
{
    public GameObject[] vizulizer_Object;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update () {
        float[] listen_Data = AudioListener.GetSpectrumData(1024, 0, FFTWindow.Hamming);

        // Object i reads bin i, so there must be no more than 1024 objects.
        for (int i = 0; i < vizulizer_Object.Length; i++)
        {
            Vector3 previousScale = vizulizer_Object[i].transform.localScale;

            // A factor of deltaTime × 20 closes about a third of the gap per frame at 60 fps
            // (0.0167 × 20 ≈ 0.33).
            previousScale.y = Mathf.Lerp(previousScale.y, listen_Data[i] * 10, Time.deltaTime * 20);

            if (previousScale.y > 1.5f)
                previousScale.y = 1.5f;

            vizulizer_Object[i].transform.localScale = previousScale;
        }
    }
}
