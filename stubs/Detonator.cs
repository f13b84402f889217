// Stand-in for the Detonator explosion package's DetonatorForce: a small working replacement written
// from the game's caller (Missile), holding only what it uses.
using UnityEngine;

/// <summary>On its first frame, pushes every moving Rigidbody within radius away from it, with a speed of
/// up to power that falls off with distance; power or radius 0 pushes nothing.</summary>
public class DetonatorForce : MonoBehaviour
{
    public float power, radius;

    void Start()
    {
        if (power == 0 || radius <= 0) return;
        foreach (var rb in FindObjectsOfType<Rigidbody>())
        {
            Vector3 away = rb.transform.position - transform.position;
            float d = Vector3.Distance(rb.transform.position, transform.position);
            if (rb.isKinematic || d > radius || d == 0) continue;
            rb.velocity = rb.velocity + away * (power * (1 - d / radius) / d);
        }
    }
}
