/*
 * Base class for pickups that spin every frame. A collect sequence runs the first time the object
 * named "player" touches the trigger while alive and not frozen. Subclasses hook in through
 * ChildStart, ChildUpdate, OnCollected and Rotate.
 */
using UnityEngine;
using System.Collections;

public class CollectableBase : MonoBehaviour {

    protected Player player;

    private AudioSource _audio;
    private Animator animator;
    private bool collected = false;
    public bool canCollect = true;
    // Use this for initialization
    void Start () {
        player = GameObject.Find("player").GetComponent<Player>();
        _audio = GetComponent<AudioSource>();
        // Prefers an Animator on a child and falls back to one on this object.
        animator = GetComponentInChildren<Animator>();
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
        ChildStart();
    }
	
	// Update is called once per frame
	void Update () {
        Rotate();
        ChildUpdate();
    }

    protected virtual void Rotate() {
        transform.Rotate(new Vector3(0, 100, 0) * Time.deltaTime);
    }

    /// <summary>
    /// Checking on stay as well as on enter allows collection if canCollect or the player's state
    /// changes during an ongoing overlap.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
       Trigger(other);
    }

    void OnTriggerEnter(Collider other)
    {
        Trigger(other);
    }


    void Trigger(Collider other) {
        if (player == null)
        {
            player = GameObject.Find("player").GetComponent<Player>();
        }
        if (canCollect && !collected && player != null && player.isAlive && !player.Freeze && other.gameObject.name == "player")
        {
            // Set before the coroutine starts, so later trigger calls do nothing.
            collected = true;
            StartCoroutine(Collect());

        }
    }
    IEnumerator Collect()
    {
        // Runs at once inside StartCoroutine. One second later the child named "effect" is
        // removed, and one second after that the whole object.
        OnCollected();

        _audio.Play();
        animator.SetTrigger("collect");
        yield return new WaitForSeconds(1);

        Transform eff = transform.Find("effect");
        if (eff != null)
        {
            Destroy(eff.gameObject);
        }
        yield return new WaitForSeconds(1);
        Destroy(gameObject);
        yield return null;
    }

    protected virtual void OnCollected() {

    }


    protected virtual void ChildStart() {

    }
    protected virtual void ChildUpdate()
    {

    }
}
