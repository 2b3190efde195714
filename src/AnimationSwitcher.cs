/*
 * Drives the Animator on the child named "rw(Clone)" through four bool parameters: each Play
 * method sets one to true and the other three to false. ChaseAgent calls PlayRun and PlayIdle on
 * every physics step. The child is looked up by name on every SetBool call, so if a child with
 * that name is missing, Find returns null and the call throws.
 */
using UnityEngine;

public class AnimationSwitcher : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Each method writes all four flags rather than only the new one, so the controller sees
    /// exactly one true flag no matter which state came before.
    /// </summary>
    public void PlayIdle()
    {
        gameObject.transform.Find("rw(Clone)").GetComponent<Animator>().SetBool("idle", true);
        gameObject.transform.Find("rw(Clone)").GetComponent<Animator>().SetBool("run", false);
        gameObject.transform.Find("rw(Clone)").GetComponent<Animator>().SetBool("loer", false);
        gameObject.transform.Find("rw(Clone)").GetComponent<Animator>().SetBool("win", false);
    }
    public void PlayRun()
    {
        gameObject.transform.Find("rw(Clone)").GetComponent<Animator>().SetBool("idle", false);
        gameObject.transform.Find("rw(Clone)").GetComponent<Animator>().SetBool("run", true);
        gameObject.transform.Find("rw(Clone)").GetComponent<Animator>().SetBool("loer", false);
        gameObject.transform.Find("rw(Clone)").GetComponent<Animator>().SetBool("win", false);
    }
    /// <summary>
    /// "loer" has to match the parameter name in the Animator controller exactly as spelled here.
    /// </summary>
    public void PlayLose()
    {
        gameObject.transform.Find("rw(Clone)").GetComponent<Animator>().SetBool("idle", false);
        gameObject.transform.Find("rw(Clone)").GetComponent<Animator>().SetBool("run", false);
        gameObject.transform.Find("rw(Clone)").GetComponent<Animator>().SetBool("loer", true);
        gameObject.transform.Find("rw(Clone)").GetComponent<Animator>().SetBool("win", false);
    }
    public void PlayWin()
    {
        gameObject.transform.Find("rw(Clone)").GetComponent<Animator>().SetBool("idle", false);
        gameObject.transform.Find("rw(Clone)").GetComponent<Animator>().SetBool("run", false);
        gameObject.transform.Find("rw(Clone)").GetComponent<Animator>().SetBool("loer", false);
        gameObject.transform.Find("rw(Clone)").GetComponent<Animator>().SetBool("win", true);
    }
}
