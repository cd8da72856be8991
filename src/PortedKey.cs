/*
 * A key that spins while following the KeyPosition child of its zombie. If the zombie dies before
 * the key is collected, it spawns NormalKeyPrefab under Keys and removes itself. The player
 * collects it by touching it while a ghost or while the zombie is frozen, if the player is alive
 * and not frozen. The key is then given at once, and the object is destroyed 1.2 seconds later.
 */
using System.Collections;
using UnityEngine;

public class PortedKey : MonoBehaviour
{
    private AudioSource _audio;
    private Animator animator;
    public KeyType type;
    public GameObject NormalKeyPrefab;
    public ZombieScript zombie;
    Transform keyPosition;
    Player p;
    bool isTurnIntoKey;
    bool collected;
    void Start()
    {
        _audio = GetComponent<AudioSource>();
        animator = GetComponentInChildren<Animator>();

        p = GameObject.Find("player").GetComponent<Player>();
        // Start needs a zombie that has a KeyPosition child, because Update reads keyPosition
        // every frame.
        keyPosition = zombie.gameObject.transform.Find("KeyPosition");
    }

    void Update()
    {
        transform.Rotate(new Vector3(0, 100, 0) * Time.deltaTime);
        transform.position = keyPosition.position;
        // The flag keeps the swap to one run, since Destroy only takes effect at frame end; a key
        // already collected is not dropped again.
        if (!zombie.isAlive && !isTurnIntoKey && !collected)
        {
            isTurnIntoKey = true;
            TurnIntoKey();
        }
    }
    void TurnIntoKey()
    {
        // The dropped key takes the carried key's x and z, but its height is 1.7 above the
        // zombie's root.
        Instantiate(
            NormalKeyPrefab,
            new Vector3(transform.position.x, zombie.transform.position.y+1.7f,
            transform.position.z),
            Quaternion.identity,
            GameObject.Find("Keys").transform);

        Destroy(this.gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!collected)
        {
            if (other.gameObject.name == "player")
            {
                if (p.isGhost || zombie.isFrozen)
                {
                    if (p.isAlive && !p.Freeze)
                    {
                        // This is set before the coroutine starts, so entering the trigger again
                        // during the 1.2-second wait does not collect the key twice.
                        collected = true;
                        StartCoroutine(Collect(p));
                    }
                }
            }
        }
    }

    IEnumerator Collect(Player p) 
    {
        _audio.Play();
        animator.SetTrigger("collect");
        p.GetComponent<PlayerRelated>().AddKey(type);

        yield return new WaitForSeconds(1.2f);

        Destroy(this.gameObject);
        yield return null;
    }


}
