// Stand-in for the Photon PUN plug-in (the game's server): plain, in this process. Marks the methods an RPC may call.
using System;

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}
