/*
 * Holds two delegate types, one taking a texture, one an error message.
 */
using UnityEngine;


public class EtceteraManager : MonoBehaviour
{
public delegate void EceteraTextureDelegate(Texture2D texture);
public delegate void EceteraTextureFailedDelegate(string error);
}
