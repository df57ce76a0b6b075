using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An idle passenger that plays a random idle animation every two seconds, walks its path once the
/// bus stands in the stop, sits on its first "stopforSeat" trigger, and stands at a "stop" trigger
/// only after it has sat.
/// </summary>
public class PassengersScript : MonoBehaviour
{
    public int PathNo;
    Animator Anim;
    int clipIndex;
    public bool  idleplay;
    public int triggerCount;
    // Start is called before the first frame update
    void Start()
    {
        Anim = GetComponent<Animator>();
        idleplay = true;
        StartCoroutine(RandomClips());
        triggerCount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Once the bus stands in the stop, a passenger still idling walks its path into the
        // "stopforSeat" trigger.
        if (idleplay && LevelManager._levelManagerInstance._MovePassengers)
        {
            idleplay = false;
            iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("path" + PathNo), "time", 6f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "orientToPath", true, "delay", 0));
        }
    }
    IEnumerator RandomClips()
    {
        while (idleplay)
        {
            yield return new WaitForSeconds(2);
            // Random.Range with int arguments excludes the upper bound, so the result is 1 to 5,
            // matching the five idle triggers.
            clipIndex = Random.Range(1, 6);

            // idleplay is checked again after the wait because it can be cleared during the two
            // seconds.
            if (clipIndex == 1 && idleplay)
            {
                Anim.SetTrigger("idle1");
            }

            else if (clipIndex == 2 && idleplay)
            {
                Anim.SetTrigger("idle2");
            }
            else if (clipIndex == 3 && idleplay)
            {
                Anim.SetTrigger("idle3");
            }
            else if (clipIndex == 4 && idleplay)
            {
                Anim.SetTrigger("idle4");
            }
            else if (clipIndex == 5 && idleplay)
            {
                Anim.SetTrigger("idle5");
            }
        }
    }


    private void OnTriggerEnter(Collider c)
    {
        // triggerCount makes sitting happen only once. Standing is gated on a count of exactly 1
        // and does not change the count, so it can repeat at later stops.
        if (c.gameObject.tag == "stopforSeat" && triggerCount ==0)
        {
            triggerCount++;
            print(gameObject.name);
            gameObject.GetComponent<Animator>().SetTrigger("seat");
        }
        else if (c.gameObject.tag == "stop" && triggerCount ==1)
		{
            print("stand");
            gameObject.GetComponent<Animator>().SetTrigger("stand");
        }
        
    }
}
