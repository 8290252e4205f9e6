/*
 * Plays a random celebration clip from the attached Animation component every few seconds, without
 * end: newanimation waits, picks one of five clips and plays it through playAnim, which starts
 * newanimation again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PeopleCelebrate : MonoBehaviour
{

    private int randAnim;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("newanimation");   
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator switchIdle()
    {
        int sec = Random.Range(2, 5);
        yield return new WaitForSeconds(sec);

        GetComponent<Animation>().Play("idle");
    }

    void playAnim(int animID)
    {
        if (animID == 0) GetComponent<Animation>().Play("applause");
        else if (animID == 1) GetComponent<Animation>().Play("applause2");
        else if (animID == 2) GetComponent<Animation>().Play("celebration");
        else if (animID == 3) GetComponent<Animation>().Play("celebration2");
        else if (animID == 4) GetComponent<Animation>().Play("celebration3");

        // Restarting the wait here is what keeps the cycle going.
        StartCoroutine("newanimation");

    }

    IEnumerator newanimation()
    {
        // Integer Random.Range excludes the maximum, so waits are 2, 3 or 4 seconds.
        int sec = Random.Range(2, 5);
        yield return new WaitForSeconds(sec);

        // Gives 0 to 4, one value per clip name in playAnim.
        randAnim = Random.Range(0, 5);
        playAnim(randAnim);
    }
}
