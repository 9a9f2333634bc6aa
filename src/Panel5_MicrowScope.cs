using UnityEngine;

/// <summary>
/// Opened from Panel5_WorkBench2 once the cleaned glass piece is set.
/// </summary>
public class Panel5_MicrowScope : PanelBase {
    //---------------------------------------public field

    //---------------------------------------private field

    //---------------------------------------public method

}
