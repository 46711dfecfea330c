/*
 * Enables every cop object on Awake and plays police radio clips through this object's
 * AudioSource. The chatter methods pick a random FirstChatter clip, with Chatter first waiting ten
 * seconds. The roadblock and second-chatter calls also start the CopsAvoided notification.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CopsManager : MonoBehaviour{
    public GameObject[] CopCases;
    public AudioClip[] FirstChatter;
    public AudioClip LowRoadBlock;
    public AudioClip RoadBlock;
    public AudioClip SecChatter;
    public ShowNotification notificationManager;
    
    public virtual void Awake (){
        for (int i = 0; i < CopCases.Length; i++) {
            CopCases[i].SetActive(true);
        }
    }
    
		
    public virtual IEnumerator Chatter (){
        yield return new WaitForSeconds(10);
        // Random.Range with int bounds excludes the maximum, so any index from 0 to Length-1 can
        // be chosen. FirstChatter needs at least one clip.
        this.GetComponent<AudioSource>().PlayOneShot(FirstChatter[Random.Range(0,FirstChatter.Length)]);
    }
    
    public virtual void NewChatter (){
        this.GetComponent<AudioSource>().PlayOneShot(FirstChatter[Random.Range(0,FirstChatter.Length)]);
    }
    
    public virtual void LowRoadBlocks (){
        this.GetComponent<AudioSource>().PlayOneShot(LowRoadBlock);
        // The coroutine runs on this object, so disabling it stops the notification.
        StartCoroutine(notificationManager.CopsAvoided());
    }
    
    public virtual void RequestRoadBlock (){
        this.GetComponent<AudioSource>().PlayOneShot(RoadBlock);
        StartCoroutine(notificationManager.CopsAvoided());
    }
    
    public virtual void SecChatterCall (){
        this.GetComponent<AudioSource>().PlayOneShot(SecChatter);
        StartCoroutine(notificationManager.CopsAvoided());
    }
}
