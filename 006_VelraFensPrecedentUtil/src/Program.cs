/*
 * Runs the export, with args[0] as the output workbook path and args[1] as the database path.
 */
using System.Data.OleDb;
using Aspose.Cells;

namespace VelraFensPrecedentUtil
{
    class Program
    {
        static void Main(string[] args)
        {
            new Util().Run(args[0], args[1]);
        }
    }
}
