/*
 * Fills a horizontal row under plane with active copies of a hidden template, one per item or
 * trashmaster record, each loaded through its ItemBuyButton. Every rebuild destroys the copies
 * from the previous call first, so list only tracks the current row.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

public class ItemListCtrl : MonoBehaviour {

	public RectTransform plane;

	public GameObject copyobj;

	public List<GameObject> list = new List<GameObject>(); 
	
	public float startcount = 65f;
	public float addCount = 90;
	
	// Use this for initialization
	void Start () {
		// Keeps the template itself out of view; only its copies are shown.
		copyobj.SetActive(false);
	}

	[ContextMenu("CreatListitem")]
	public void CreatList(List<GDEItemData> datas) {
		
		for (int i = 0; i < list.Count; i++) {
			
			Destroy(list[i]);
		}
		list = new List<GameObject>();

		for (int i = 0; i < datas.Count; i++) {
			
			GameObject obj = Instantiate(copyobj) as GameObject;
			obj.transform.SetParent(plane);
			obj.transform.localScale = Vector3.one;
			obj.SetActive(true);
			
			// Copies step right by addCount: with the defaults, index 2 sits at 65 + 2*90 = 245.
			obj.GetComponent<RectTransform>().anchoredPosition = new Vector2 (startcount+i*addCount , 0f);
			
			obj.GetComponent<ItemBuyButton>().LoadData(datas[i]);
			
			list.Add(obj);
		}
		
	}
	
	
	[ContextMenu("CreatListcar")]
	public void CreatList(List<GDETrashmasterData> datas , int nowcar) {
		
		for (int i = 0; i < list.Count; i++) {
			
			Destroy(list[i]);
		}
		list = new List<GameObject>();

		for (int i = 0; i < datas.Count; i++) {
			
			GameObject obj = Instantiate(copyobj) as GameObject;
			obj.transform.SetParent(plane);
			obj.transform.localScale = Vector3.one;
			obj.SetActive(true);
			
			obj.GetComponent<RectTransform>().anchoredPosition = new Vector2 (startcount+i*addCount , 0f);
			
			obj.GetComponent<ItemBuyButton>().LoadData(datas[i] , nowcar);
			
			list.Add(obj);
		}
		
	}

}
