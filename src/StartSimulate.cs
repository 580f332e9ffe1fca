/*
 * Holds one integer, set only through the constructor.
 */
using UnityEngine;

internal class StartSimulate
{

	int number;

	public StartSimulate(int number){
	
		this.number=number;
	}
}
