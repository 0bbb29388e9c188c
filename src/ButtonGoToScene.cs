/*
 * Goes to the configured scene when the PickController reports a mouse release. GoToNextScene can
 * also be called directly.
 */
using UnityEngine;

namespace Zalmera{
public class ButtonGoToScene : MonoBehaviour {
	
	public Scene GoToScene;

	PickController pc;

	// Use this for initialization
	void Start () {

		pc = GetComponent<PickController>();
		pc.OnMouseUp += HandleMouseUp;
	}

	private void HandleMouseUp(){
		GoToNextScene();
	}

	public void GoToNextScene (){
		ScreenManager.Instance.GoToScene(GoToScene);
	}

}

}
