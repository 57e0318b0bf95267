/*
 * Empty class whose only member is a constructor that does nothing.
 */
using UnityEngine;
namespace AssemblyCSharp
{
    public class tertstt
    {
        public tertstt()
        {
        }

    }
}
