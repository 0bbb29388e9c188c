/*
 * Base class holding only HasAnArtist, which each instrument sets.
 */
using UnityEngine;

namespace Zalmera
{
    public class MusicalInstrument : MonoBehaviour
    {
        public bool HasAnArtist { get; set; }

    }
}
