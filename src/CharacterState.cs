/*
 * Declares four enums in the Zalmera namespace for character kinds, attachable object kinds,
 * liquids and cereals; no logic lives here.
 */
using UnityEngine;

namespace Zalmera
{
    public enum CharacterType
    {
        Nanny,
        Toddler,
        Male,
        MALE
    };

    public enum AttachedObjType
    {
        None,
        Cloth,
        Hat,
        Mask
    };

    public enum LiquidType
    {
        None,
        Water,
        Milk
    };

    public enum CerealsType
    {
        None,
        CornFlakes,
        CircleFlakes
    };
}
