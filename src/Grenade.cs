/*
 * A thrown object. On its owner, or when offline, it sets its velocity to diraction one frame
 * after being enabled. After about deadTime seconds it hides its mesh, shows Boom and is destroyed
 * deadTime seconds later. In a room it asks the master client to run Flash, which shows
 * FlashWindow when TransformUtility.IsLooked, given 60 and 8, holds for the local user.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Grenade : Photon.MonoBehaviour
{
    public Vector3 diraction;
    public GameObject Boom;

    float deadTime = 2f;

    void Awake()
    {
        Boom.SetActive(false);
    }

    void OnEnable()
    {
        if (photonView.isMine || !PhotonNetwork.inRoom)
            StartCoroutine("Force");
    }

    IEnumerator Force()
    {
        yield return new WaitForEndOfFrame();

        GetComponent<Rigidbody>().velocity = diraction;

        float t = 0;

        // Adds scaled frame time, so the delay follows Time.timeScale.
        while (t < deadTime)
        {
            yield return new WaitForEndOfFrame();

            t += Time.deltaTime;
        }

        GetComponent<MeshRenderer>().enabled = false;

        Boom.SetActive(true);

        if (PhotonNetwork.inRoom)
            photonView.RPC("Flash", PhotonTargets.MasterClient);

        Destroy(gameObject, deadTime);
    }



    [PunRPC]
    public void Flash()
    {
        if (TransformUtility.IsLooked(User.Mine.transform, transform, 60f, 8f))
        {
            Window.Show<FlashWindow>();
        }
    }

    public virtual void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
    }
}
