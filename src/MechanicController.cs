/*
 * Public handlers for the mechanic's actions: play a sound chosen by name, count a task up or down
 * and run GameManager's level check, clear an animator flag, set or reset GameManager's tool
 * number, and start or stop particles.
 */
using UnityEngine;

public class MechanicController : MonoBehaviour {
    public GameObject[] playerTools;
    public AudioClip[] sounds;
    public AudioSource audioSource;
    public ParticleSystem particles;
    public Animator animator;

    public void PlayAudio(string sound)
    {
        // The first clip with a matching name plays; an unknown name is only logged.
        foreach (AudioClip clip in sounds)
        {
            if (clip.name == sound)
            {
                audioSource.clip = clip;
                audioSource.Play();
                return;
            }
        }
        Debug.Log("No sound named " + sound);
    }

    public void PerformingTask(bool increase)
    {
        // The level check follows every call, whether the count went up or down.
        if (increase)
            GameManager.Instance.Objectives++;
        else
            GameManager.Instance.Objectives--;
        GameManager.Instance.LevelCheck();
    }

    public void StopAction(string task)
    {
        animator.SetBool(task, false);
    }

    public void SelectDelayedTool(int tools)
    {
        GameManager.Instance.currentTool = tools;
    }

    public void CloseTools()
    {
        foreach (GameObject tool in playerTools)
        {
            tool.SetActive(false);
        }
        GameManager.Instance.currentTool = 0;
    }

    public void ParticlesPlay()
    {
        particles.Play();
    }

    public void ParticlesStop()
    {
        particles.Stop();
    }
}
