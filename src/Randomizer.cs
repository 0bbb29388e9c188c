/*
 * Draws random integers from the inclusive range between min and max. getRandom rerolls any value
 * already in asked, records it and counts nrLeft down until reset restores both, while getSemi
 * only avoids the previous value. normalizeFloat is a separate static helper that turns a float
 * into an integer with a fixed number of decimal digits.
 */
using UnityEngine;
using System;
using System.Collections;
public class Randomizer{
	int min;
	int max;
	int _nrLeft;
	int _lastNumber = -999999;
	public ArrayList asked = new ArrayList();	
	
	public Randomizer(int _min, int _max){
		min = _min; max = _max;
		// Abs lets min exceed max, so 5 and 2 give four possible values.
		_nrLeft = Mathf.Abs(max - min) + 1;
	}
	public Randomizer(NumberRange range){
		min = range.min; max = range.max;
		_nrLeft = Mathf.Abs(max - min) + 1;
	}
	
	public int minimum{
		get{return min;}
	}
	public int maximum{
		get{return max;}
	}
	public int nrLeft{
		get{return _nrLeft;}
	}
	public int lastNumber{
		get{return _lastNumber;}
	}
	
	public int getRandom(){
		if(_nrLeft > 0){
			int newRandom = randomNr( min, max);
			newRandom = checkIfRandom (newRandom, asked);
			asked.Add (newRandom);
			
			_lastNumber = newRandom;
			--_nrLeft;
			return newRandom;
		}else{
			throw new Exception("You have generated all numbers between min and max, call reset if you want to begin again.(" + min + "," + max + ")");
		}
	}
	
	public int getRandom(bool dontCheck){
		// With dontCheck true the draw ignores exhaustion and is not recorded, so it can repeat
		// and leaves nrLeft unchanged.
		if(_nrLeft > 0 || dontCheck){
			int newRandom = randomNr( min, max);
			
			if(!dontCheck){
				newRandom = checkIfRandom (newRandom, asked);
				asked.Add (newRandom);
				--_nrLeft;
			}
			_lastNumber = newRandom;
			return newRandom;
		}else{
			throw new Exception("You have generated all numbers between min and max, call reset if you want to begin again.");
		}
	}
	
	/// <summary>
	/// Avoids only repeating the previous number, not earlier ones, and never runs out. A range of
	/// one number gives that number every time.
	/// </summary>
	public int getSemi(){
		int newRandom = randomNr( min, max);
		if (_lastNumber != -999999){
			while (newRandom == _lastNumber && min != max){
				newRandom = randomNr( min, max);
			}
		}
		_lastNumber = newRandom;
		return newRandom;
	}
	
	public void reset(){
		asked = new ArrayList();
		_nrLeft = Mathf.Abs(max - min) + 1;
	}
	
	int checkIfRandom (int toCheck, ArrayList array){
		if(array.Count == 0) return toCheck;
		
		// Rerolls until a value missing from array comes up; getRandom calls this only while
		// nrLeft shows one remains.
		while(array.LastIndexOf(toCheck) != -1){
			toCheck = randomNr(min,max);
		}
		
		return toCheck;
	}
	
	protected int randomNr(int Lowerbound,int Upperbound){
		float pickNumber;
		float numberRange = Upperbound - Lowerbound;
		
		pickNumber = (numberRange * UnityEngine.Random.value) + Lowerbound;
		// Rounding makes both bounds reachable, but each end gets about half the chance of an
		// inner value: for 1..3, a 1 comes only from [1, 1.5).
		pickNumber = Mathf.Round(pickNumber);
		
		return (int)pickNumber;
	}
	
	public static int normalizeFloat (float initialValue, int decimals){
		string[] splitString = initialValue.ToString(System.Globalization.CultureInfo.InvariantCulture).Split (new char[] {'.'});
		int length;
		
		try{
			length = splitString[1].Length;
		}catch{
			length = 1;
			splitString = new string[] {splitString[0],"0"};
		}
	
		
		// Joins the integer and fraction digits split at the invariant decimal point: 3.14159 with
		// 2 decimals gives 314, and 2.5 with 3 gives 2500.
		if (length == decimals) return int.Parse(splitString[0] + splitString[1]);
		
		if (length < decimals){
			for(; length < decimals; length ++) splitString[1] += "0";
		}else{
			length = decimals;
			splitString[1] = splitString[1].Substring(0,length);
		}
		
		return int.Parse(splitString[0] + splitString[1]);
	}
}
