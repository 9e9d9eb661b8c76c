/*
 * Holds a static Main entry point whose body does nothing.
 */
using UnityEngine;

class ErrorTestInC
{
	// 函数执行的入口
	static void Main()
	{
	}
}
