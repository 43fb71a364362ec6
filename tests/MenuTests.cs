using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class MenuTests
{
	[Fact]
	public void BackKeyOnTheMenuQuits()
	{
		string output = Play.Run("show Main;key escape;show Main", new object[] { GlobalDefine.PLAYER_COLOR, 0 });
		Assert.Contains("Single local=", output);
		Assert.EndsWith("On Exit", output.Trim());
		Assert.True(Host.Quit);
	}

	[Fact]
	public void PlayerNetworkSendsAndReadsNoState()
	{
		Play.Run("");
		PlayerNetwork network = new GameObject("Net").AddComponent<PlayerNetwork>();
		NetworkWriter writer = new NetworkWriter();
		Assert.False(network.OnSerialize(writer, true));
		Assert.Equal(0, writer.Position);
		NetworkReader reader = new NetworkReader(new byte[] { 1, 0, 0, 0 });
		network.OnDeserialize(reader, true);
		Assert.Equal(0, reader.Position);
	}
}
