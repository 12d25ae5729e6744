/*
 * Declares an empty MonoBehaviour with no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIRootedFactory : MonoBehaviour
	{	
				
	}
    
}
