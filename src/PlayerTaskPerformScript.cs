/*
 * Thin relay: each method forwards its call to the MechanicController on
 * LevelManager.Instance.PlayerMain and looks the component up with GetComponent on every call, so
 * that player object and component must exist whenever a method is invoked.
 */
using UnityEngine;

public class PlayerTaskPerformScript : MonoBehaviour {
    public void playAudio(string sound){
        LevelManager.Instance.PlayerMain.GetComponent<MechanicController>().PlayAudio(sound);
    }
    public void PerformTask(bool increase)
    {
       LevelManager.Instance.PlayerMain.GetComponent<MechanicController>().PerformingTask(increase);
    }
    public void StopTask(string task)
    {
        LevelManager.Instance.PlayerMain.GetComponent<MechanicController>().StopAction(task);
    }
    public void SelectDelayedTool(int tools)
    {
        LevelManager.Instance.PlayerMain.GetComponent<MechanicController>().SelectDelayedTool(tools);
    }
    public void CloseTools()
    {
        LevelManager.Instance.PlayerMain.GetComponent<MechanicController>().CloseTools();
    }
    public void ActiveTools(int toolNum)
    {
        // toolNum is 1-based: every tool is switched off first, then toolNum 2 turns on
        // playerTools[1]; 0, or a value above the array length, is out of range.
        for (int i = 0; i < LevelManager.Instance.PlayerMain.GetComponent<MechanicController>().playerTools.Length; i++)
        {
            LevelManager.Instance.PlayerMain.GetComponent<MechanicController>().playerTools[i].SetActive(false);
        }
        LevelManager.Instance.PlayerMain.GetComponent<MechanicController>().playerTools[toolNum - 1].SetActive(true);
    }
    public void ParticlesPlay() {
        LevelManager.Instance.PlayerMain.GetComponent<MechanicController>().ParticlesPlay();
    }
    public void ParticlesStop()
    {
        LevelManager.Instance.PlayerMain.GetComponent<MechanicController>().ParticlesStop();
    }
}
