/*
 * Networked player behaviour that syncs nothing: OnSerialize reports no change and OnDeserialize
 * reads nothing.
 */
using UnityEngine;
using UnityEngine.Networking;

public class PlayerNetwork : NetworkBehaviour {
	private void UNetVersion()
	{
	}
	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
        return false;
	}
	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
	}
}
