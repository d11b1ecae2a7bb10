using UnityEngine;
using VellaDor.Utils;
using VellaDor.StateKit;

namespace AssemblyCSharp
{
    /// <summary>
    /// This has no members and holds no state.
    /// </summary>
    public class ProjectileEndState
    {

        public ProjectileEndState()
        {

        }
    }
}
