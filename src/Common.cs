/*
 * Declares the input and attachment callback interfaces and the enums for scenes, seasons, moving
 * direction, heart kinds and remote buttons; implementers supply all behaviour.
 */
using UnityEngine;

namespace Zalmera
{
    public interface IClickable
    {
        void MouseDown();
        void MouseUp();
    }

    /// <summary>
    /// Adds MouseDrag to the same press and release pair that IClickable declares, for objects that
    /// can be dragged as well as clicked.
    /// </summary>
    public interface IPickable
    {
        void MouseDown();
        void MouseUp();
        void MouseDrag();
    }

    public interface IUpdateLayer
    {
        void OnUpdateLayers(Collider2D coll);
    }

    public interface IAttached
    {
        void Attached(Transform obj);
    }

    public interface IDetached
    {
        void Detached(Transform obj);
    }

    public enum Scene
	{
		Aquarium,
		Bathroom,
		Inside,
		Yard,
		Title
	};
	
	public enum Season
	{
		Summer,
		Spring,
		Winter,
		Autumn
	};

	public enum MovingDirection
	{
		Backward,
		Forward
	}

	public enum HeartType
	{
		Clock,
		CookieBox,
		Blanket,
		Fridge,
		BehindMask,
		DrumKit,
		YardTubeSlider,
		Winter,
		Summer
	}

	public enum RemoteButtonType
	{
		Backward, 
		Forward,
		Siren
	}
}
