/*
 * Drives one car of a toy train, either a locomotive or a wagon, which can be dragged onto a
 * tunnel track or coupled to another car. Couplings live in connections: index 0 points to the car
 * ahead and index 1 to the car behind, and each link is mirrored on the other car. StartMoving
 * walks the chain through connections[1], starting a per-frame coroutine that accelerates or
 * brakes each car and copies its speed to the car behind. The locomotive also runs a 0.25 s check
 * that drives two crossings of lights and barriers, and once the train has left past the left
 * limit it stops the train and schedules a restart after delay. Picking up a car breaks both of
 * its couplings.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
    public class Wagon : MonoBehaviour
    {
        #region Fields And Properties
        public float delay;
        public Transform[] connections = new Transform[2];
        public Type type;
        public LayerMask pickLayer;
        public Transform tunnelParent;
        public BoxCollider2D placeHolder;
        public Transform[] pivots;
        public float OffsetOnX;
        public bool isOnRailway;
        public TrainLever trainLever;
        public BlinkTunnelLight[] lights;
        public TrainBarrier[] barriers;

        public enum Type
        {
            Locomotive,
            Wagon
        }

        public enum ConnectionType
        {
            Left,
            Right,
            None
        }

        private bool canMove;
        private PickController pc;
        private AttachObject ao;
        private float lastMousePosX;

        private Collider2D targetCollider;
        private float lastTimeActionDrag;

        /// <summary>
        /// Set on the first drag tick over the tunnel placeholder so the pivot jumps to the mouse
        /// once; mouse release clears it.
        /// </summary>
        private bool oneTime;
        /// <summary>
        /// World-space x bounds of the visible track: drag positions are clamped to them, a car
        /// outside them is hidden, and their midpoint (70.75) divides the two crossings.
        /// </summary>
        private float[] limits = new float[] {61f, 80.5f};
        private ConnectionType connectionType;

        private bool isStillVisible;

        public float Speed { get; set; }
        public bool IsVisible {
            get {
                return pc.MainSprite.enabled;
            }
        }

        private AudioController ac;
        private Coroutine anim;
        #endregion

        #region Start, Attach, Set Connections etc...
        private void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
            pc.OnActionDrag += HandleActionDrag;
            pc.OnMouseUp += HandleMouseUp;

            ao = GetComponent<AttachObject>();
            ao.OnAttached += HandleAttached;

            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "Train Moving on Tracks", 1f, false, transform, true);
        }

        private void AtachToTunnel(Transform pivot)
        {
            // Moves the pivot by the mouse's x change since the last tick, clamped to limits, and
            // the car snaps to it; e.g. with the pivot at 70 a +2 move gives 72, while a move that
            // would reach 82 stops at 80.5.
            pivot.position = new Vector3(Mathf.Clamp(pivot.position.x + (Camera.main.ScreenToWorldPoint(Input.mousePosition).x - lastMousePosX), limits[0], limits[1]), pivot.position.y, pivot.position.z);
            transform.position = pivot.position;
            // Stored unclamped here, so later deltas are measured from the mouse's true position
            // even beyond the limits.
            lastMousePosX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
        }

        private void AttachToOtherWagon(Transform obj)
        {
            Wagon w = obj.GetComponent<Wagon>();
            // The car first takes the other car's facing (x scale), so the side test below uses
            // their shared orientation.
            transform.localScale = w.transform.localScale;

            // With x scale 1 the train travels left (YAnim moves by -scale.x), so a car dropped at
            // or left of a plain wagon couples ahead of it at pivots[0]; otherwise, or when the
            // target is a locomotive, it couples behind at pivots[1]. If that slot is taken, the
            // type becomes None and the car is not moved.
            if(transform.localScale.x == 1)
            {
                if(transform.position.x - obj.position.x <= 0 && w.type == Type.Wagon)
                {
                    if(w.connections[0] == null)
                    {
                        connectionType = ConnectionType.Left;
                        transform.position = w.pivots[0].position - new Vector3(OffsetOnX, 0f, 0f);
                    }
                    else
                    {
                        connectionType = ConnectionType.None;
                    }
                }
                else
                {
                    if(w.connections[1] == null)
                    {
                        connectionType = ConnectionType.Right;
                        transform.position = w.pivots[1].position + new Vector3(OffsetOnX, 0f, 0f);
                    }
                    else
                    {
                        connectionType = ConnectionType.None;
                    }
                }
            }
            else
            {
                // Mirror case for flipped cars (x scale -1): the front is on the right, so the
                // side test and the offset signs are inverted.
                if(transform.position.x - obj.position.x >= 0 && w.type == Type.Wagon)
                {
                    if(w.connections[0] == null)
                    {
                        connectionType = ConnectionType.Left;
                        transform.position = w.pivots[0].position + new Vector3(OffsetOnX, 0f, 0f);
                    }
                    else
                    {
                        connectionType = ConnectionType.None;
                    }
                }
                else
                {
                    if(w.connections[1] == null)
                    {
                        connectionType = ConnectionType.Right;
                        transform.position = w.pivots[1].position - new Vector3(OffsetOnX, 0f, 0f);
                    }
                    else
                    {
                        connectionType = ConnectionType.None;
                    }
                }
            }
        }

        private void EnablePlaceHolders(bool state)
        {
            placeHolder.enabled = state;
        }

        /// <summary>
        /// Links only the side picked by the last AttachToOtherWagon; None records no coupling.
        /// </summary>
        private void SetConnections(Transform obj)
        {
            Wagon w = obj.GetComponent<Wagon>();
            switch(connectionType)
            {
                case ConnectionType.Right:
                {
                    connections[0] = obj;
                    w.connections[1] = transform;
                    break;
                }
                case ConnectionType.Left:
                {
                    connections[1] = obj;
                    w.connections[0] = transform;
                    break;
                }
            }
        }

        private void SetPositionConnections()
        {

            if(connections[1] != null)
            {
                // Places the car behind at this car's rear pivot, offset by that car's own
                // OffsetOnX and signed by this car's facing.
                connections[1].position = pivots[1].position + new Vector3(connections[1].GetComponent<Wagon>().OffsetOnX * transform.localScale.x, 0f, 0f);
            }

        }

        private void DisableColliders(bool state)
        {
            Collider2D[] colls = GetComponentsInChildren<Collider2D>();
            for(int i = 0; i < colls.Length; ++i)
            {
                // The argument means disable: true turns every collider on the car off.
                colls[i].enabled = !state;
            }
        }

        private void HideObject(bool state)
        {
            SpriteRenderer[] srs = GetComponentsInChildren<SpriteRenderer>();
            for(int i = 0; i < srs.Length; ++i)
            {
                // The argument means hide: true disables every sprite renderer on the car.
                srs[i].enabled = !state;
            }
        }

        private void SetSpriteOrder()
        {
            SpriteRenderer[] srs = GetComponentsInChildren<SpriteRenderer>();
            for(int i = 0; i < srs.Length; ++i)
            {
                srs[i].sortingOrder = 820;
            }
        }


        private bool HasSomethingInFront()
        {
            if(type == Type.Locomotive)
            {
                // Casts from 0.2 above the pivot to a point 1.75 units along local -x;
                // TransformPoint applies the x scale, so the line always points in the travel
                // direction. Only locomotives look, so a wagon is never blocked.
                Debug.DrawLine(transform.position + new Vector3(0f, 0.2f, 0f), transform.TransformPoint(new Vector3(-1.75f, 0.2f, 0f)), Color.black);
                RaycastHit2D[] hits = Physics2D.LinecastAll(transform.position + new Vector3(0f, 0.2f, 0f), transform.TransformPoint(new Vector3(-1.75f, 0.2f, 0f)), pickLayer.value);
                for(int i = 0; i < hits.Length; ++i)
                {
                    if(hits[i].transform != null && hits[i].transform.tag == "Wagon")
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region Callbacks
        private void HandleMouseDown()
        {
            // Picking up a car takes it off the track and clears both neighbours' links back to
            // it, so the chain splits at this car.
            isOnRailway = false;
            EnablePlaceHolders(false);

            if(connections[0] != null)
            {
                connections[0].GetComponent<Wagon>().connections[1] = null;
                connections[0] = null;
            }

            if(connections[1] != null)
            {
                connections[1].GetComponent<Wagon>().connections[0] = null;
                connections[1] = null;
            }
        }

        private void HandleActionDrag(Collider2D coll)
        {
            targetCollider = coll;
            if(coll.tag == "TrainTunnelPlaceHolder")
            {
                Transform pivot = coll.transform.GetChild(0);
                if(!oneTime)
                {
                    oneTime = true;
                    lastMousePosX = Mathf.Clamp(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, limits[0], limits[1]);
                    pivot.position = new Vector3(lastMousePosX, pivot.position.y, pivot.position.z);
                }
                AtachToTunnel(pivot);
            }
            else
                if(coll.tag == "WagonPlaceHolder")
            {
                // The placeholder's parent is the car being coupled to.
                AttachToOtherWagon(coll.transform.parent);
            }
            lastTimeActionDrag = Time.time;
        }

        private void HandleMouseUp()
        {
            oneTime = false;
        }

        private void HandleAttached(Collider2D coll)
        {
            if(coll.tag == "TrainTunnelPlaceHolder")
            {
                isOnRailway = true;
                // Re-enables this car's placeholder collider, which HandleMouseDown turned off
                // when the car was picked up.
                EnablePlaceHolders(true);
                transform.SetParent(tunnelParent);
                SetSpriteOrder();
            }
            else
                if(coll.tag == "WagonPlaceHolder")
            {
                isOnRailway = true;
                AttachToOtherWagon(coll.transform.parent);
                SetConnections(coll.transform.parent);
                EnablePlaceHolders(true);
                transform.SetParent(tunnelParent);
                Invoke("SetSpriteOrder", 0.1f);
            }
        }
        #endregion

        #region Moving
        private IEnumerator YAnim()
        {
            // Starting just above zero lets the loop run its first frame; the coroutine ends on
            // the first frame Speed is clamped back to 0.
            Speed = 0.001f;
            bool stop;
            DisableColliders(true);
            while(Speed > 0f)
            {
                stop = HasSomethingInFront();
                if(canMove && !stop)
                {
                    // Accelerates at 2 units per second each second up to 2: at 60 fps that is
                    // about 0.033 per frame and full speed after about one second. Braking below
                    // uses the same rate down to 0.
                    Speed = Mathf.Clamp(Speed + Time.deltaTime * 2f, 0f, 2f);
                    transform.Translate(new Vector3(transform.localScale.x * -1f, 0f, 0f) * Time.deltaTime * Speed);
                }
                else
                {
                    Speed = Mathf.Clamp(Speed - Time.deltaTime * 2f, 0f, 2f);
                    transform.Translate(new Vector3(transform.localScale.x * -1f, 0f, 0f) * Time.deltaTime * Speed);
                }

                if(connections[1] != null)
                {
                    // Hands this frame's speed to the car behind, whose own coroutine then adjusts
                    // from that value.
                    connections[1].GetComponent<Wagon>().Speed = Speed;
                }

                if(!Utilities.IsInRange(transform.position.x, limits[0], limits[1]))
                {
                    // A car outside the x limits is hidden but keeps moving.
                    HideObject(true);
                }
                else
                {
                    HideObject(false);
                }

                yield return null;
            }
            // Reached only once Speed has decayed to 0, which needs canMove false or a blocker
            // ahead.
            DisableColliders(false);
            StopMoving();
        }

        public void StartMoving()
        {
            // A car moves only when it is on the track and, for a locomotive, nothing blocks the
            // way ahead; wagons need only isOnRailway.
            if(isOnRailway && !HasSomethingInFront())
            {
                canMove = true;
            }
            else
            {
                canMove = false;
            }

            if(!Utilities.IsInRange(transform.position.x, limits[0], limits[1]))
            {
                if(type == Type.Locomotive)
                {
                    // An off-screen locomotive is put at the right limit (80.5) before starting,
                    // and the car behind is placed against it.
                    transform.position = new Vector3(limits[1], transform.position.y, transform.position.z);
                }
                SetPositionConnections();
            }

            // Recursing through connections[1] starts each following car, each one running its own
            // checks.
            if(connections[1] != null && canMove)
            {
                connections[1].GetComponent<Wagon>().StartMoving();
            }

            // A kinematic body is not moved by physics forces, so only the coroutine's Translate
            // moves the car.
            pc.RigidbodyObj.isKinematic = true;

            if(canMove)
            {
                ac.Play();
                // A run still going is replaced, so a car never moves twice in a frame.
                if(anim != null)
                {
                    StopCoroutine(anim);
                }
                anim = StartCoroutine(YAnim());
                if(type == Type.Locomotive)
                {
                    lights[0].StartBlinking();
                    barriers[0].Open();
                    CancelInvoke("CheckIfTrainIsStillVisible");
                    // Any repeat already running is cancelled first, so one 0.25 s check runs at a
                    // time.
                    InvokeRepeating("CheckIfTrainIsStillVisible", 0f, 0.25f);
                }
            }
            SetSpriteOrder();
        }

        public void StopMoving()
        {
            canMove = false;
            if(type == Type.Locomotive)
            {
                CancelInvoke("CheckIfTrainIsStillVisible");
                // A locomotive needs at least two lights and two barriers.
                for(int i = 0; i < 2; ++i)
                {
                    lights[i].StopBlinking();
                    barriers[i].Close();
                }
            }
            StopCoroutine(YAnim());
            if(connections[1] != null)
            {
                // Stopping cascades back through the chain the same way starting does.
                connections[1].GetComponent<Wagon>().StopMoving();
            }
        }

        private void CheckIfTrainIsStillVisible()
        {
            Wagon w = this;

            isStillVisible = IsVisible;
            while(w != null)
            {
                // Each step overwrites the flag, so it ends as the visibility of the last car in
                // the chain: the train counts as visible until its tail is hidden.
                isStillVisible = w.IsVisible;
                w = w.connections[1] != null ? w.connections[1].GetComponent<Wagon>() : null;
            }

            if(isStillVisible)
            {
                // First crossing: a locomotive between barriers[0]'s x and the track midpoint
                // (70.75), with the lever active and lights[0] not already blinking, makes
                // crossing 0 the open one.
                if(Utilities.IsInRange(transform.position.x, barriers[0].transform.position.x, Mathf.Lerp(limits[0], limits[1], 0.5f)) && trainLever.IsActive && !lights[0].IsBlinking)
                {
                    lights[0].StartBlinking();
                    barriers[0].Open();
                    lights[1].StopBlinking();
                    barriers[1].Close();
                }

                // Second crossing: between the midpoint and 10 units right of barriers[1],
                // crossing 1 becomes the open one; the IsBlinking guards make each switch happen
                // once per entry.
                if(Utilities.IsInRange(transform.position.x, Mathf.Lerp(limits[0], limits[1], 0.5f), barriers[1].transform.position.x + 10) && trainLever.IsActive && !lights[1].IsBlinking)
                {
                    lights[1].StartBlinking();
                    barriers[1].Open();
                    lights[0].StopBlinking();
                    barriers[0].Close();
                }
            }
            else
            {
                // Once the tail is hidden, both crossings are shut.
                for(int i = 0; i < 2; ++i)
                {
                    lights[i].StopBlinking();
                    barriers[i].Close();
                }

                // After the whole train has left past the left bound, it stops and restarts after
                // delay seconds unless the lever has been pulled to stop it.
                if(transform.position.x < limits[0])
                {
                    StopMoving();
                    Invoke("RestartMovingTrain", delay);
                }
            }
        }

        private void RestartMovingTrain()
        {
            // A lever pulled to stop while the train was away keeps it stopped.
            if(!trainLever.IsActive)
            {
                return;
            }
            // An off-track locomotive is placed at the right limit by StartMoving, and crossing 1
            // opens right away.
            StartMoving();
            lights[1].StartBlinking();
            barriers[1].Open();
        }
        #endregion
    }
}
