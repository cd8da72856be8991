/*
 * Makes a throwable noise source. Throw launches the rigidbody with an impulse and starts Thrown.
 * One second later, Thrown emits three sound pulses two seconds apart, each playing the particle
 * effect and audio and raising the registry's sound event with a position and SoundPulseDistance.
 * It destroys the object two seconds after the last pulse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NoiseMaker : MonoBehaviour
{
    private Rigidbody rb;
    private ParticleSystem p;
    private float SoundPulseDistance = 38;
    private AudioSource audioSource;
    private EventsRegistry eventsRegistry;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
        eventsRegistry = GameObject.Find("SceneManager").GetComponent<EventsRegistry>();
        audioSource = GetComponent<AudioSource>();
        p = transform.Find("SoundWave").GetComponent<ParticleSystem>();
    }

    private void Update()
    {
        Debug.DrawRay(transform.position + new Vector3(0, 0.1f, 0), transform.forward.normalized * -1f * SoundPulseDistance, Color.green);
    }

    protected void OnDisable()
    {
    }


    internal void Throw(Vector3 from, Vector3 to)
    {
        // Impulse strength is twice the throw distance clamped to 10..50: 3 units gives 10, 15
        // gives 30, and 40 gives 50.
        rb.AddForce((to - from).normalized * Mathf.Clamp(2*Vector3.Distance(from, to), 10, 50), ForceMode.Impulse);
        StartCoroutine(Thrown());
    }

    IEnumerator Thrown()
    {
        yield return new WaitForSeconds(1f);
        p.Play();
        audioSource.Play();

        // One param object serves all three pulses, so they all report the position taken at the
        // first pulse.
        CustomEventHandlerParam param = new CustomEventHandlerParam( )
        {
            Vector3_param = transform.position,
            float_param = SoundPulseDistance,
            handled = 0
        };

        raiseevent(param);

        yield return new WaitForSeconds(2f);
        p.Play();
        audioSource.Play();
        raiseevent(param);

        yield return new WaitForSeconds(2f);
        p.Play();
        audioSource.Play();
        raiseevent(param);

        yield return new WaitForSeconds(2f);
        Destroy(this.gameObject);
    }

    private void raiseevent(CustomEventHandlerParam param)
    {
        eventsRegistry.RaiseEvent_SoundEvent(this, param);
    }
}
