using UnityEngine;

namespace Zalmera
{

/// <summary>
/// Character object in level manager.
/// </summary>
[System.Serializable]
public class CharacterPositions{
	/// <summary>
	/// Serializable so Unity can store and edit it inline in the inspector.
	/// </summary>
	public Sprite body;
	public Vector2 uniformPos;
	public Vector2 maskPos;
	public Vector2 hatPos;
	public Vector2 leftHandPos;
	public Vector2 rightHandPos;
	public Vector2 mouthPos;
	public Vector2 blanketPos;
}

}
