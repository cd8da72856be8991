/*
 * Holds a zombie idle while the state machine is parked. Run registers this script as the active
 * coroutine, stops animation, restores normal speed and silences audio, then yields forever.
 * MoveToRoaming reports when the zombie may rejoin the state machine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Zombie01_Empty_Coroutine : Zombie_Empty_Coroutine
{

    private AudioSource _audio;

    private SceneManagerScript sc;

    private ZombieScript z_Script;

    // Use this for initialization
    void Start()
    {

        _audio = this.GetComponent<AudioSource>();
        z_Script = this.GetComponent<ZombieScript>();


        // Needs a scene object named "SceneManager" with SceneManagerScript, whose GameStarted
        // flag gates MoveToRoaming.
        sc = GameObject.Find("SceneManager").GetComponent<SceneManagerScript>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override IEnumerator Run()
    {

        z_Script.SetActiveCouroutineScript(this);

        z_Script.haltAnimation();

        z_Script.NormalSpeed();

        _audio.clip = null;
        _audio.Stop();

        while (true)
        {
            yield return null;
        }
    }

    public override bool MoveToRoaming()
    {
        return z_Script.isAlive && !z_Script.StopPlaying && sc.GameStarted;
    }

}
