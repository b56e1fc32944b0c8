/*
 * Supplies small numeric helpers and random values drawn from one RandomGenerator built by the
 * static constructor. A 5000-entry history array can be cleared or printed through RandomHistory.
 */
using System;

namespace BribeDor
{
    public class Utilities
    {
        static int[] RANDOMHISTORY;

        static RandomGenerator RANDOMGENERATOR;

        static Utilities()
        {
            RANDOMHISTORY = new int[ 5000 ];
            RANDOMGENERATOR = new RandomGenerator();
        }

        public double Maximum(
            double a,
            double b )
        {
            // Ties return b.
            if ( a > b )
            { return a; }
            return b;
        }

        public double Square(
            double i )
        { return ( i * i ); }

        public static double
            GetRandomDouble( int pLow,
                int pHigh,
                bool pNegativeValue )
        {
            double _RESULT = 0;
            int randomValue = 0;
            randomValue = RANDOMGENERATOR.RandomRange( pLow, pHigh );
            _RESULT = double.Parse( randomValue.ToString() );
            // Divides by ten until below 1, so a draw of 347 becomes 0.347 and 5 becomes 0.5; the
            // do loop divides at least once, so 0 stays 0.
            do
            { _RESULT /= 10; }
            while ( _RESULT >= 1 );
            if ( pNegativeValue )
            {
                // A second draw of 1 from the range 1 to 2 flips the sign.
                randomValue = RANDOMGENERATOR.RandomRange( 1, 2 );
                if ( randomValue == 1 )
                {
                    _RESULT *= -1;
                }
            }
            return _RESULT;
        }

        public static int
            GetRandomInt( int pPrevious,
               int pLow,
               int pHigh )
        {
            int _RESULT = 0;
            // A 0 to 0 range returns 0 at once without drawing.
            if ( ( pLow == 0 )
                && ( pHigh == 0 ) )
            { return 0; }
            // Redraws until the result differs from pPrevious, so the range must be able to yield
            // some other value for the loop to end.
            do
            {
                _RESULT = RANDOMGENERATOR.RandomRange(
                   pLow, pHigh );
            }
            while ( _RESULT == pPrevious );
            // With a negative lower bound, the drawn value may also have its sign flipped.
            if ( pLow < 0 )
            {
                int sign = RANDOMGENERATOR.RandomRange( 1, 2 );
                if ( sign == 1 )
                { _RESULT *= -1; }
            }
            return _RESULT;
        }

        public static void RandomHistory( string p )
        {
            if ( p == CharString.ca )
            {
                for ( int ii = 0; ii < p.Length; ii++ )
                {
                    RANDOMHISTORY[ ii ] = 0;
                }
            }
            else if ( p == CharString.cc )
            {
                for ( int ii = 0; ii < 10; ii++ )
                {
                    Console.Write( ii.ToString() );
                    Console.Write( ": " );
                    Console.WriteLine( RANDOMHISTORY[ ii ].ToString() );
                }
            }
        }
        /// <summary>
        /// TimeSpan.Milliseconds is only the millisecond part of the elapsed time, so the seed lies
        /// between 0 and 999.
        /// </summary>
        public int GetRandomSeed()
        {
            return
             int.Parse( ( ( System.DateTime.UtcNow
                - new DateTime( 1970, 1, 1 )
                ).Milliseconds )
                .ToString() );
        }
    }
}
