// Stand-in for the Photon PUN plug-in (the game's server): plain, in this process. Who an RPC goes to.
public enum PhotonTargets
{
	All,
	Others,
	MasterClient
}
