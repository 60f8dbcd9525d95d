/*
 * Shows text on a TextMesh, cut by StringTool.Truncate to a limit of 21, and gives the background
 * object its mesh at start.
 */
using UnityEngine;

public class CustomLabelController : MonoBehaviour {

	public GameObject labelBGTextureObj;

	public TextMesh _TextMesh;
	public Mesh _bgMesh;

	// Use this for initialization
	void Start () {

		labelBGTextureObj.GetComponent<MeshFilter>().mesh = _bgMesh;
	
	}
	
	public void SetLabelText(string _text){

		_text = StringTool.Truncate(_text, 21);
		
		_TextMesh.text = _text;
	}

	void ResizeBgTexture(){

		Bounds _bounds = _TextMesh.renderer.bounds;

		Vector3 currentScale = labelBGTextureObj.transform.localScale;

		// Background x scale becomes 0.2 times the text's rendered width.
		currentScale.x = _bounds.size.x * 0.2f;

		labelBGTextureObj.transform.localScale = currentScale;
	}

}
