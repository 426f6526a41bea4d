/*
 * An empty MonoBehaviour that adds no behaviour when attached anywhere.
 */
using UnityEngine;


public class EtceteraEventListener : MonoBehaviour
{

}
