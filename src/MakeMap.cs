/*
 * Spawns level blocks from a texture. Setting bangMake, even in the editor, makes the next Update
 * clear it and run one pass over every pixel. Pixels exactly matching either color get the
 * matching prefab.
 */
using UnityEngine;


[ExecuteInEditMode]
public class MakeMap : MonoBehaviour {

	public Texture2D map;
	public Color blockerColor;
	public Color solidBlockerColor;
	public GameObject blocker;
	public GameObject solidBlocker;
	public Vector2 blockSize;

	public bool bangMake = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update (){
		if(bangMake){
			bangMake = false;
			Make();
		}
	}
	
	void Make(){
		var pixels = map.GetPixels();
		
		for(int i = 0; i < pixels.Length;i++)
		{
			Debug.Log(pixels[i] + " vs " + blockerColor);
			if(pixels[i]==blockerColor)
			{
				
				
				// Pixel index i maps to column i % width and row i / width. For example, with
				// width 8 and blockSize (2,3), i = 10 lands at offset (4, 0, 3).
				float x = (i%map.width) * blockSize.x;
				float z = (i/map.width) * blockSize.y;
				
				Instantiate(blocker,this.transform.position + new Vector3(x,0,z),this.transform.rotation);	
			} else if(pixels[i]==solidBlockerColor)
			{
				
				
				float x = (i%map.width) * blockSize.x;
				float z = (i/map.width) * blockSize.y;
				
				Instantiate(solidBlocker,this.transform.position + new Vector3(x,0,z),this.transform.rotation);
			}
		}
	}
}
