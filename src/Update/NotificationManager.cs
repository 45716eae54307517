/*
 * An empty Unity component with no fields or behaviour.
 */
using UnityEngine;
using TorleLia.Data.Json;

namespace Update
{
	public class NotificationManager : MonoBehaviour {
	}
}
