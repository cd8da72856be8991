using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// The ghost gadget on the player. Ghost spends a ghost charge and keeps the player in the ghost state, with the
/// ghost material, for GhostTime seconds; sight, hearing, lasers, mines and sprayers ignore a ghost.
/// </summary>
public class GhostSwitcher : MonoBehaviour
{
    public float GhostTime = 10f;

    private Player player;
    private PlayerRelated related;
    private SwitchMaterial m_switch;

    public bool isGhost { get; private set; }

    void Start()
    {
        player = GetComponent<Player>();
        related = GetComponent<PlayerRelated>();
        m_switch = GetComponent<SwitchMaterial>();
    }

    public void Ghost()
    {
        // A press while already a ghost, dead, or with no charge left changes nothing.
        if (!isGhost && player.isAlive && related.GetGhost())
        {
            StartCoroutine(GhostState());
        }
    }

    IEnumerator GhostState()
    {
        isGhost = true;
        // A ghost casts no shadow and makes no sound.
        m_switch.Switch(player.GhostMaterial, ShadowCastingMode.Off, 0);
        yield return new WaitForSeconds(GhostTime);
        isGhost = false;
        m_switch.Reset();
    }
}
