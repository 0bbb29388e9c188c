using System.Collections;
using UnityEngine;

//Mixed Thread mode causes null reference exception if child emitters are enabled after parent - this fixes it.
public class CFX_ShurikenThreadFix : MonoBehaviour
{
    private ParticleSystem[] systems;

	private void OnEnable ()
    {
        systems = GetComponentsInChildren<ParticleSystem>();
        foreach (var ps in systems)
        {
            // Stop and clear every child first so all systems restart together from an empty
            // state.
            ps.Stop(true);
            ps.Clear(true);
        }
        StartCoroutine("WaitFrame");
	}

    /// <summary>
    /// Replays all systems one frame after the stop, so they start together.
    /// </summary>
    private IEnumerator WaitFrame()
    {
        //wait 1 frame
        yield return null;

        foreach (var ps in systems)
        {
            ps.Play(true); //restart particle systems
        }
    }
}
