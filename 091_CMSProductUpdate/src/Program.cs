/*
 * Runs the product updater's upgrade once and writes any exception it throws to the console.
 */
using System;
using CMS.Product.Updater.Upgrade;

namespace CMS.Product.Update
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                ProductUpdaterUpgrader.Instance.Upgrade();
            }
            catch (Exception ex)
            {
                // The exception is printed, not rethrown, so a failed upgrade does not crash the
                // process.
                Console.WriteLine(ex);
            }
        }
    }
}
