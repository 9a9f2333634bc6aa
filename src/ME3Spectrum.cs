/*
 * An empty mission extension with no behaviour beyond its base class.
 */
using UnityEngine;
using UnityEngine.UI;

public class ME3Spectrum : MissionExtendsBase
{

}
