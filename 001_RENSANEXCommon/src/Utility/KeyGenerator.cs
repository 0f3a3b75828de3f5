/*
 * Produces random numeric strings and bounded random integers from a cryptographic random source.
 * New() passes a tick-derived lower bound to MakeRandom, and a shared static counter adds one to
 * that bound on each call until MakeRandom resets it.
 */
using System;
using System.Security.Cryptography;
using System.Diagnostics;


namespace RENSANEX.Common.Utility
{
	public class KeyGenerator
	{
		protected static int _nSeed = 0;

		public static string New()

		{
			string Key = null;
			
			try 
			{
				int nmax = 99999999;
				int tick = (Environment.TickCount & nmax) + (_nSeed++);
				int n = MakeRandom(tick, nmax);
				// D8 pads to eight digits, e.g. 1234 becomes 00001234.
				Key = string.Format("{0}", n.ToString("D8"));

			}
			catch (ArgumentOutOfRangeException e)
			{
				Trace.WriteLine(e.ToString());
				return "0";
			}
			catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
				return "0";
			}

			return Key;
		}

		private static int MakeRandom(int min, int max)
		{
			int n = min;

			try
			{
    if (max <= min) 
    {
     _nSeed = 0; min = 10000000;
    }

				RandomNumberGenerator random = RandomNumberGenerator.Create();
				byte[] rnd = new byte[4];
				random.GetBytes(rnd);
				random.Dispose();
				// The result is |random Int32| % (max - min) + min, which lies between min and
				// max-1 for a positive range.
				n = Math.Abs(BitConverter.ToInt32(rnd, 0)) % (max - min) + min;
			}
			catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
			}
			return n;
		}

		///bZeroBase true: {0...nMax-2}
		///bZeroBase false: {1...nMax-1}
		public static int New(int nMax, bool bZeroBase)
		{
			if (bZeroBase) return MakeRandom(0, nMax-1);
			return MakeRandom(1, nMax);
		}


	}
}
