/*
 * Shows the selected character's look at start, picked by GameConstants.activeCharacter. It either
 * enables one object from objectsToRender, or swaps one material slot of this object's renderer
 * for a material from materialToRender.
 */
using UnityEngine;
using UnityEngine.UI;
public class LoadPlayer : MonoBehaviour {
	public bool isMaterial;
	public bool isSkinMesh;
	public int MaterialLayerNumber;
	public Material[] materialToRender;
	public GameObject[] objectsToRender;

	Material[] mats;

	public void loadObject(){
		for(int i=0;i<objectsToRender.Length;i++){
			objectsToRender[i].gameObject.SetActive(false);
		}
		// activeCharacter is 1-based, so character 2 enables objectsToRender[1] after the loop has
		// switched all of them off.
		objectsToRender[GameConstants.activeCharacter-1].gameObject.SetActive(true);
	}

	public void loadMaterial(){
		if(isSkinMesh){
			// Renderer.materials returns a copy of the array, so the edited slot only takes effect
			// when the array is assigned back below.
			mats = gameObject.GetComponent<SkinnedMeshRenderer>().materials;
		}
		else{
			mats = gameObject.GetComponent<MeshRenderer>().materials;
		}
		for(int i =0; i < materialToRender.Length; i++){
		}
		mats[MaterialLayerNumber] = materialToRender[GameConstants.activeCharacter-1];
		if(isSkinMesh){
			gameObject.GetComponent<SkinnedMeshRenderer>().materials = mats;
		}
		else{
			gameObject.GetComponent<MeshRenderer>().materials = mats; 
		}

	}
	public void loadBullets(){
	}
	void Start(){
		Debug.Log("Start:character: "+GameConstants.activeCharacter);
		if(isMaterial){
			loadMaterial();
		}
		else{
			loadObject();
			loadBullets();
		}
	}
}
