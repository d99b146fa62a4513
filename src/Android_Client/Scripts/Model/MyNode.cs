/*
 * Id and count pair compared by num in reverse, so sorting puts the largest num first.
 */
using System;

struct MyNode : IComparable<MyNode>  
{
	public int id;
	public int num;
	
	public int CompareTo(MyNode obj)  
    {  		
		if (num < obj.num)  
		{  
			return +1;  
		}  
		if (num > obj.num)  
		{  
			return -1;  
		}  
		return 0;  	
    }  		
}
