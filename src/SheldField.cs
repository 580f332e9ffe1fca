/*
 * Networked shield. The owning client, or a client that becomes master, runs a loop: it waits 12
 * seconds, tells all clients to play a sound, waits 6 more, then flips the mesh and isActive.
 * isActive reaches other clients through OnPhotonSerializeView, and ChektSerialise shows or hides
 * the mesh to match.
 */
using UnityEngine;
using System.Collections;

public class SheldField : Photon.MonoBehaviour {
	public AudioSource[] audioSource;
	public GameObject MeshGameObject;
	public bool isActive;
	void Start(){
		if(photonView.isMine)
		{
			// Stops any earlier loop by name so restarts never leave two loops running.
			// String-started coroutines can be stopped by string.
			this.StopCoroutine("Shield");
			StartCoroutine("Shield"); 
		}
      ChektSerialise();
	}
		void OnJoinedRoom(){
			if(photonView.isMine)
			{
				this.StopCoroutine("Shield");
				StartCoroutine("Shield"); 
			}
			ChektSerialise();
	   }
	
	/// <summary>
	/// One cycle is 18 seconds: the sound plays 6 seconds before each flip.
	/// </summary>
	IEnumerator Shield(){
		while(true){
		yield return new WaitForSeconds(12);
		photonView.RPC("Sound",PhotonTargets.All);
				yield return new WaitForSeconds(6);
			MeshGameObject.SetActive(!MeshGameObject.activeSelf);
			isActive=!isActive;
			}
	}
	void PlaySound(){
		for(int i=0;i<audioSource.Length;i++)
		audioSource[i].Play();
	}
	/// <summary>
	/// Restarts the loop whenever this client becomes master, without checking view ownership.
	/// </summary>
	void OnMasterClientSwitched(){
		if(PhotonNetwork.isMasterClient)
		{
			this.StopCoroutine("Shield");
			StartCoroutine("Shield"); 
		}
	}
	[PunRPC]
	void Sound(){
		PlaySound();

	}
	/// <summary>
	/// Sets mesh visibility from isActive.
	/// </summary>
	public void ChektSerialise(){
		if(!isActive)
		{
			MeshGameObject.SetActive(false);
		}
		else
		{
			MeshGameObject.SetActive(true);
		}
	}
	public  void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	
	{
		// The writer sends only isActive. Readers overwrite their copy and update the mesh at
		// once.
		if (stream.isWriting)
		{
			stream.SendNext(isActive);
			
		}
		else
		{
			isActive=(bool)stream.ReceiveNext();
			ChektSerialise();
			
		}
	}
}
