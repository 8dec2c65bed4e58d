/*
 * An empty MonoBehaviour in the NordeVia namespace, with no fields and no behaviour.
 */
using UnityEngine;

namespace NordeVia
{
    public class ServicesConnector : MonoBehaviour
    {
    }
}
