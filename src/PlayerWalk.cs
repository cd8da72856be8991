/*
 * Plays the AudioSource on the scene object named "player" while this animator state runs. It
 * starts the source on entry if it is silent and stops it on exit; the source is found once and
 * cached.
 */
using UnityEngine;

public class PlayerWalk : StateMachineBehaviour
{
    AudioSource audio;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex) {
        if(audio == null)
        {
            audio = GameObject.Find("player").GetComponent<AudioSource>();
        }
        if(!audio.isPlaying)
            audio.Play();
      }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex) {
        // Looks the source up again if it was never found or has been destroyed.
        if (audio == null)
        {
            audio = GameObject.Find("player").GetComponent<AudioSource>();
        }
    }
    
     override public void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex) {
        
        if (audio.isPlaying)
           audio.Stop();
    }
}
