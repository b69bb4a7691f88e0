// Stand-ins for the vehicle asset's CarControl and CarSettings scripts: GamePlay only turns them on and off;
// driving is the engine's physics and is not rebuilt.
using UnityEngine;

public class CarControl : MonoBehaviour { }
public class CarSettings : MonoBehaviour { }
