/*
 * Syncs the selected level index over Photon. The master client takes it from LevelInfo and sends
 * it, other clients read it into index, and stream errors are ignored.
 */
using System;
using UnityEngine;

public class DataSerializer : MonoBehaviour 
{
	private LevelInfo levelinfo;
	
	public int index;

	// Use this for initialization
	void Awake () 
	{
		if(PhotonNetwork.isMasterClient)
		{
			index = LevelInfo.instance.selectedLevelidx;
		}
	}
	
	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if(stream.isWriting)
		{
			try
			{
				stream.SendNext(index);
			}
			catch(Exception e){}
		}
		else
		{
			try
			{
				index = (int)stream.ReceiveNext();
			}
			catch(Exception e){}
		}
	}
}
