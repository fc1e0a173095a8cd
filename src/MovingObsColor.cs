using UnityEngine;

public class MovingObsColor : MonoBehaviour
{
    Material mat;
    GameManager gm;
    // Use this for initialization
    void Start()
    {
        // Reading .material creates a per-object copy, so only this renderer is tinted.
        mat = GetComponent<MeshRenderer>().material;
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Tracks GameManager's level colour every frame.
        mat.color = gm.GateBs;
    }
}
