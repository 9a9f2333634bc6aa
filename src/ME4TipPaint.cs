using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty overlay for the tip painting.
/// </summary>
public class ME4TipPaint : MissionExtendsBase
{

}
