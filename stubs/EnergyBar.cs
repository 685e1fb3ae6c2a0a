// Stand-in for Energy Bar Toolkit's bar (EnergyBarToolkit.EnergyBar): holds the value, draws nothing.
using UnityEngine;

namespace EnergyBarToolkit
{
    public class EnergyBar : MonoBehaviour
    {
        public int valueCurrent;
    }
}
