/*
 * Applies the current scene's visual theme. Awake looks up the scene-data record keyed by the
 * user's nowScene and takes its itemSkin as the target skin. When usedmaterials is filled in, the
 * skin set at targetIndex + 1 is copied into set 0. Otherwise textures named in the record are
 * loaded from Resources into five materials. Either way the directional light intensity is set
 * from the record.
 */
using UnityEngine;
using GameDataEditor;
using System;

[Serializable]
public class SceneMaterials
{
    public Material road;
    public Material roadTwoSide;
    public Material ground;
    public Material[] cliffs;
    public Material[] trees;

    public static void SetMainTexture(ref Material target, Material textureSourceMateril)
    {
        // Only the main texture and the colour are copied; the target Material asset itself is
        // changed, so every renderer sharing it shows the change.
        target.SetTexture("_MainTex", textureSourceMateril.GetTexture("_MainTex"));
        target.SetColor("_Color", textureSourceMateril.GetColor("_Color"));
    }

    public static void SetMainTexture(ref SceneMaterials target, SceneMaterials textureSourceMateril)
    {
        SetMainTexture(ref target.road, textureSourceMateril.road);
        SetMainTexture(ref target.roadTwoSide, textureSourceMateril.roadTwoSide);
        SetMainTexture(ref target.ground, textureSourceMateril.ground);
        // Copying stops at the shorter array; for example 3 target cliffs and 2 source cliffs copy
        // 2 and leave the third unchanged.
        for (int index = 0; index < target.cliffs.Length&&index < textureSourceMateril.cliffs.Length; index++)
        {
            SetMainTexture(ref target.cliffs[index], textureSourceMateril.cliffs[index]);
        }
        for (int index = 0; index < target.trees.Length&&index < textureSourceMateril.trees.Length; index++)
        {
            SetMainTexture(ref target.trees[index], textureSourceMateril.trees[index]);
        }
    }
}
public class SceneChanger : MonoBehaviour
{
    public int targetIndex = 0;
    /// <summary>
    /// Static, so the last loaded skin is shared by every SceneChanger.
    /// </summary>
    public static int index = 0;

    public Material road;
    public Material cliff;
    public Material two;
    public Material ground;
    public Material bottom;

    public GDESceneDataData data;

    public SceneMaterials[] usedmaterials;
    // Use this for initialization
    void Awake()
    {

        ReloadSceneData();
    }

    [ContextMenu("ReloadSceneData")]
    public void ReloadSceneData()
    {
        GameDataEditor.DictionaryExtensions.TryGetCustom<string, object, GDESceneDataData>(Main.Sington().GetGameDate(), Main.Sington().GetUserData().nowScene, out data);
        index = data.itemSkin;
        targetIndex = index;
        FreashScene();
    }

    [ContextMenu("FreashScene")]
    public void FreashScene()
    {
        if (usedmaterials.Length > 0)
        {
            // Slot 0 holds the live materials and skins start at slot 1, so itemSkin 0 copies from
            // usedmaterials[1].
            SceneMaterials.SetMainTexture(ref usedmaterials[0], usedmaterials[targetIndex + 1]);
        }
        else
        {
            road.SetTexture("_MainTex", Resources.Load(data.roadTexture) as Texture);
            cliff.SetTexture("_MainTex", Resources.Load(data.cliffTexture) as Texture);
            two.SetTexture("_MainTex", Resources.Load(data.twoTexture) as Texture);
            ground.SetTexture("_MainTex", Resources.Load(data.groundTexture) as Texture);
            bottom.SetTexture("_MainTex", Resources.Load(data.bottomTexture) as Texture);
        }

        // Looks the light up by the exact object name "Directional light".
        GameObject.Find("Directional light").GetComponent<Light>().intensity = data.light;
    }

}
