// Stand-in for the PlayVLC video player component: it plays nothing.
using UnityEngine;

public class PlayVLC : MonoBehaviour
{
}
