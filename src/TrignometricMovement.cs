/*
 * Oscillates an object around its starting local position, each axis by the sine of time since
 * level load times that axis's frequency, scaled by Distance. With circular set, y uses cosine, so
 * matching x and y settings trace a circle or ellipse instead of a line.
 */
using UnityEngine;

public class TrignometricMovement : MonoBehaviour {
    public Vector3 Distance;
    public Vector3 MovementFrequency;
    Vector3 Moveposition;
    Vector3 startPosition;
    public bool circular;


	// Use this for initialization
	void Start () {
        startPosition = transform.localPosition;
    }
	
	// Update is called once per frame
	void Update () {

        Moveposition.x = startPosition.x + Mathf.Sin(Time.timeSinceLevelLoad * MovementFrequency.x) * Distance.x;

        if (circular)
        {
            Moveposition.y = startPosition.y + Mathf.Cos((Time.timeSinceLevelLoad) * MovementFrequency.y) * Distance.y;
        }
        else
        {
            Moveposition.y = startPosition.y + Mathf.Sin((Time.timeSinceLevelLoad) * MovementFrequency.y) * Distance.y;
        }

        Moveposition.z = startPosition.z + Mathf.Sin((Time.timeSinceLevelLoad) * MovementFrequency.z) * Distance.z;

        transform.localPosition = new Vector3(Moveposition.x, Moveposition.y, Moveposition.z);
    }
}
