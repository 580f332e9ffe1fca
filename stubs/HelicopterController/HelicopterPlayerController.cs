// Stand-in for the helicopter controller asset (BelvaLia.Controllers): a plain stand-in, not the
// asset's code. It only records the calls the project makes.
using UnityEngine;

namespace BelvaLia.Controllers
{
    public class HelicopterPlayerController : MonoBehaviour
    {
        public bool AudioVisualised, Exited;
        public void VisualiseAudioEffect() => AudioVisualised = true;
        public void ExitHelicopter() => Exited = true;
    }
}
