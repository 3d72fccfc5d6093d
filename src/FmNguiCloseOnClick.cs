/*
 * Destroys the assigned object when this object receives a press-down; with no object assigned,
 * presses do nothing.
 */
using UnityEngine;

namespace LorroMex.PlatformHelper
{
  public class FmNguiCloseOnClick : MonoBehaviour
  {
    public GameObject ObjectToClose = null;

    public void OnPress(bool isDown)
    {
      if (isDown && ObjectToClose != null)
        Destroy(ObjectToClose);
    }
  }
}
