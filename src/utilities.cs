/*
 * Static helpers shared across the game. They cover mouse position in world and viewport space, 2D
 * raycasts at the mouse point or a given position, a recursive component search over a Transform's
 * descendants, comma splitting, linear remapping, Base64 wrapping of DataContractSerializer output
 * and an exclusive range test.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using UnityEngine;

namespace Zalmera
{
    public static class Utilities
    {
        #region Position Functions

        public static Vector2 MousePosition
        {
            get
            {
                // ScreenToWorldPoint returns a Vector3, and the implicit conversion to Vector2
                // drops z.
                return Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
        }

        public static Vector2 MousePositionViewport
        {
            get
            {
                // Viewport coordinates run from 0 to 1 across the main camera's view.
                return Camera.main.ScreenToViewportPoint(Input.mousePosition);
            }
        }
        #endregion


        #region Unique Device

        public static string GetUDID
        {
            get
            {
                // Logs the identifier on every read of this property.
                Debug.Log("### DEVICE ID: " + SystemInfo.deviceUniqueIdentifier);
                return SystemInfo.deviceUniqueIdentifier;

            }
        }

        #endregion

        #region Transform


        /// <summary>
        /// Searches all descendants depth-first, but not the root itself. A child's descendants are
        /// added before the child, so root→A→B with T on both yields [B, A].
        /// </summary>
        public static List<T> GetChildsComponents<T>(Transform transformForSearch) where T : Component
        {
            List<T> list = new List<T>();
            foreach (Transform child in transformForSearch)
            {
                list.AddRange(GetChildsComponents<T>(child));
                T componentScript = child.gameObject.GetComponent<T>();
                if (componentScript != null)
                    list.Add(componentScript);
            }
            return list;
        }


        #endregion

        #region Ray Functions

        /// <summary>
        /// A zero direction turns the cast into a point test at the mouse position.
        /// </summary>
        public static RaycastHit2D Ray2D(LayerMask layer)
        {
            // Retorna o primeiro objeto filho da camada especificada.
            return Physics2D.Raycast(MousePosition, Vector2.zero, Mathf.Infinity, layer);
        }

        public static RaycastHit2D Ray2DCustom(LayerMask layer, Vector3 position)
        {
            // Retorna o primeiro objeto filho da camada especificada.
            return Physics2D.Raycast(position, Vector2.zero, Mathf.Infinity, layer);
        }

        public static RaycastHit2D Ray2DCustomDown(LayerMask layer, Vector3 position)
        {
            // Retorna o primeiro objeto filho da camada especificada.
            return Physics2D.Raycast(position, -Vector2.up, Mathf.Infinity, layer);
        }

        public static RaycastHit2D Ray2DCustomUp(LayerMask layer, Vector3 position)
        {
            // Retorna o primeiro objeto filho da camada especificada.
            return Physics2D.Raycast(position, Vector2.up, Mathf.Infinity, layer);
        }

        public static RaycastHit2D[] Ray2DAll(LayerMask layer)
        {
            // Retorna todos os objetos filhos da camada especificada.
            return Physics2D.RaycastAll(MousePosition, Vector2.zero, Mathf.Infinity, layer);
        }

        public static RaycastHit2D[] Ray2DAllCustom(LayerMask layer, Vector3 position)
        {
            // Retorna todos os objetos filhos da camada especificada.
            return Physics2D.RaycastAll(position, Vector2.zero, Mathf.Infinity, layer);
        }
        #endregion

        #region Strings

        /// <summary>
        /// Empty segments are kept: "a,,b" gives three elements, and an empty text gives one empty
        /// element.
        /// </summary>
        public static string[] SplitStringComma(string text)
        {
            return text.Split(new char[] { ',' });
        }

        /// <summary>
        /// Uses the same split as SplitStringComma, copied into a List.
        /// </summary>
        public static List<string> SplitStringToList(string text)
        {
            List<string> strings = new List<string>();
            foreach (string value in text.Split(new char[] { ',' }))
            {
                strings.Add(value);
            }

            return strings;
        }

        #endregion

        #region RemapValue

        /// <summary>
        /// Linear map: 5 in 0..10 to 100..200 gives 150. Values outside the source range
        /// extrapolate, and fromMin equal to fromMax gives infinity or NaN.
        /// </summary>
        public static float RemapInterval(float value, float fromMin, float fromMax, float toMin, float toMax)
        {
            return toMin + ((value - fromMin) * (toMax - toMin) / (fromMax - fromMin));
        }
        #endregion

        #region Object Test

        /// <summary>
        /// Writes the DataContract XML of the object and returns it as Base64 text, which
        /// DeserializeObject reverses with the same type T. The finally closes the stream even when
        /// writing throws.
        /// </summary>
        public static string SerializeObject<T>(T objectToSerialize)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            MemoryStream memoryStream = new MemoryStream();

            try
            {
                serializer.WriteObject(memoryStream, objectToSerialize);
                memoryStream.Position = 0;

                return System.Convert.ToBase64String(memoryStream.ToArray());
            }
            finally
            {
                memoryStream.Close();
            }
        }

        public static T DeserializeObject<T>(string str)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            // Text that is not valid Base64 throws FormatException here, before any
            // deserialization.
            byte[] bytes = System.Convert.FromBase64String(str);
            MemoryStream memoryStream = new MemoryStream(bytes);

            try
            {
                return (T)serializer.ReadObject(memoryStream);
            }
            finally
            {
                memoryStream.Close();
            }
        }

        #endregion

        #region Ranges

        /// <summary>
        /// Both bounds are exclusive: a value equal to either limit returns false, and so does
        /// every value when minLimit is not below maxLimit.
        /// </summary>
        public static bool IsInRange(float val, float minLimit, float maxLimit)
        {
            if (val > minLimit && val < maxLimit)
                return true;
            else
                return false;
        }
        #endregion
    }
}
