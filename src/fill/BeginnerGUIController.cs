/*
 * Beginner mode screen; it only names its root object and adds no lock handling.
 */
using UnityEngine;

namespace fill
{
    public class BeginnerGUIController : BaseModeController
    {
        public override string RootObjectName
        {
            get { return "RootBeginner"; }
        }
    }
}
