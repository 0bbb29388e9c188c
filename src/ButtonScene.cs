/*
 * A clickable that switches to GoToScene on press and does nothing on release.
 */
using UnityEngine;

namespace Zalmera
{

public class ButtonScene : MonoBehaviour, IClickable
{
	public Scene GoToScene;

	#region IClickable implementation

	public void MouseDown()
	{
		ScreenManager.Instance.GoToScene(GoToScene);
	}

	public void MouseUp(){}

	#endregion
}

}
