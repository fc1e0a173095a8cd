/*
 * Loads the Platform material onto this renderer, then each frame pushes Offset into its main
 * texture offset and tints it with GameManager's GateBs.
 */
using UnityEngine;
[ExecuteInEditMode]
public class MaterialOffsetScipt : MonoBehaviour
{
    public Material Mats;
    Material mat;
    public Vector2 Offset;
    GameManager gm;
    // Use this for initialization
    void Start()
    {
        Mats = Resources.Load("Platform") as Material;
        GetComponent<MeshRenderer>().material = Mats;
        mat = GetComponent<MeshRenderer>().material;
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        mat.SetTextureOffset("_MainTex", Offset);
        mat.color = gm.GateBs;
    }
}
