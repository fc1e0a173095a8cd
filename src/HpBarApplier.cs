/*
 * Writes a fill ratio into the _FillRate property of a material and blits through it. Start takes
 * the material and main texture from this object's renderer; because the fields are static, every
 * instance shares them and the last one to start wins. FillHpBar falls back to a material built
 * from a hidden shader when none is set yet.
 */
using Cheetah.Utils;
using UnityEngine;
using UnityEngine.UI;

public class HpBarApplier : MonoBehaviour
{
    private static Texture mTexture;

    private static Material hp_fill_material;

    private static int property_fill_rate;

    private float mFillRate = 1.0f;

    // Use this for initialization
    void Start()
    {
        hp_fill_material = GetComponent<MeshRenderer>().sharedMaterial;
        
        //获取材质球属性的ID号
        property_fill_rate = Shader.PropertyToID("_FillRate");

        mTexture = hp_fill_material.mainTexture;
        //设置材质球的初始填充比例
        FillHpBar(mFillRate);
    }

    public void SetfillRate(float fillRate)
    {
        mFillRate = fillRate;
        FillHpBar(mFillRate);
    }

    /// <summary>
    /// 填充当前的血条，填充比例，[0,1]之间
    /// </summary>
    /// <param name="fillRate"></param>
    public static void FillHpBar(float fillRate)
    {
        if (hp_fill_material == null)
        {
            hp_fill_material = new Material(Shader.Find("Hidden/HpBarShader"));
            property_fill_rate = Shader.PropertyToID("_FillRate");
        }
        hp_fill_material.SetFloat(property_fill_rate, fillRate);

        //blit的第一个参数必须是一个贴图
        Graphics.Blit(mTexture, hp_fill_material);
    }
}
