/*
 * Small pseudo-random generator. Its linear congruential state is static, so every instance shares
 * it. It yields integers 0..32767 and floats scaled from them.
 */
using UnityEngine;

public class MyMath
{
    public MyMath()
    {
        
    }

    //种子
    static uint next = 1;

    //设置种子
    public void SRand(uint nValue)
    {
        next = nValue*1103515245 + 123456;
    }

    //得到一个随机数
    public int Rand()
    {
        next = next*1103515245 + 123456;
        // The uint state wraps on overflow. Dividing by 65535 and then taking modulo 32768 keeps
        // the result within 0..32767.
        return ((int) (next/65535)%32768);
    }
	
	public int Rand(int nMin, int nMax)                      
	{
		if(nMin == nMax)
			return nMin;
		
		return nMin + Rand() % (nMax - nMin);
	}

	float fRand()                                       
	{
		return Rand() / (float)0x7fff;
	}
	 
	float fRand(float lower, float upper)                              
	{
		return lower + (fRand() * (upper - lower));
	}
	 
	float fRand(float fMax)                              
	{
		return fRand(0, fMax);
	}
}
