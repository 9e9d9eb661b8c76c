using UnityEngine;

/// <summary>
/// Start and Update are empty, so attaching this component adds no behaviour.
/// </summary>
public class TestScene : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}

	private void Update()
	{
	}
}
