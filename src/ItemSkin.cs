/*
 * Swaps this placeholder for a random variant from its type's skin set when the Garage scene
 * starts; ChangeSkin loads the set from Resources, copies parent, position, rotation and scale,
 * then destroys the placeholder.
 */
using UnityEngine;

public class ItemSkin : MonoBehaviour 
{
    public string type = "Tree";

    public static ItemSkin loadSkinItem;

    public ItemSkinMember[] skinList;

    void Start () {

        if (Application.loadedLevelName=="Garage")
        {

            ChangeSkin(SceneChanger.index );
        }

    }

    public void ChangeSkin(int index)
    {
        loadSkinItem = Resources.Load<GameObject>("Skin/" + type).GetComponent<ItemSkin>();

      // density acts as the chance to keep the item: 0.3 keeps about 30% of placeholders, and 1
      // keeps all of them.
      if( Random.Range(0,1f)>loadSkinItem.skinList[index].density)
      {
          ExtensionMethod.DestroyObject(gameObject);
          return;
      }
	
        GameObject targetObjec = (GameObject) Object.Instantiate(loadSkinItem.skinList[index].GetNewItem(), transform.position, transform.rotation);
        

        targetObjec.transform.parent = transform.parent;
        targetObjec.transform.localScale = transform.localScale;

        ExtensionMethod.DestroyObject(gameObject);

    }
}
