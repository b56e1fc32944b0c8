/*
 * Supplies audio helpers for dictations: a comparer that orders file paths newest first by
 * creation time, and a singleton that turns a .wav recording into an mp3. The mp3 is made by
 * running an external compressor named in configuration. GetCompressedAudioFile calls
 * CompressAudioFile for .wav input and keeps the .wav when the compressor executable is not found.
 * Otherwise it checks that the resulting file exists.
 */
using CMS.Ui.Forms.OldListView;
using System;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Resources;


using CMS.Business.Dictation;
using CMS.Business.Notification;
using CMS.Business.DataDriven.Case;
using CMS.Business.Doc;

using CMS.Config;


using CMS.Ui.Util;



using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Ui.Forms.Doc;

using System.IO;

using CMS.Business.Client;

using CMS.Ui.Forms.Properties;

namespace CMS.Ui.Dictation
{
    public class ChronologicalComparer : IComparer
    {
        /// <summary>
        /// Arguments must be path strings, or the casts throw. y's time is compared to x's, which
        /// reverses the order: x created at 10:00 and y at 11:00 gives a positive result, so x
        /// sorts after y.
        /// </summary>
        public int Compare( Object x, Object y )
        {
            string aString = (string) x;

            string bString= (string) y;

            return System.IO.File.GetCreationTime( bString ).CompareTo( System.IO.File.GetCreationTime( aString ) );

        }
    }


    public class DictationHelper
    {
        public static DictationHelper Instance
        {
            get {return instance;}
        }
        private DictationHelper(){}

        /// <summary>
        /// Created once when the type initialises; the private constructor leaves Instance as the
        /// only way to get it.
        /// </summary>
        private static DictationHelper instance = new DictationHelper();


        public string GetCompressedAudioFile( string filename, string dictationName)
        {
            string targetFile = filename;

            // Equals is case-sensitive, so only a lowercase ".wav" extension goes through
            // compression.
            bool isWav = Path.GetExtension(targetFile).Equals(".wav");

            if ( isWav )
            {
                // CompressAudioFile hands back the original path when the compressor executable is
                // missing. That .wav is then returned as it is, without the existence check below.
                targetFile = CompressAudioFile( filename );

                // we didn't compress so just use the wav - it'll be messy but Ok.
                if ( Path.GetExtension(targetFile).Equals(".wav") )
                    return targetFile;
            }

            // Non-wav input and compressed mp3 output both reach this check; a missing file is
            // reported and null is returned.
            if (!File.Exists(targetFile))
            {
                MessageBox.Show("Failed to find the Audio File " + targetFile, DomainManager.Instance.Domain + " - Create Dictation - Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            return targetFile;
        }

        public List<string> DictationExtensions
        {
            get
            {
                // A new list on each read, so callers can change it without affecting others.
                return new List<string>(new string[] {".wav", ".mp3", ".dss", ".ds2", ".m4a", ".wma", ".dct"});
            }
        }

        public string CompressAudioFile( string filename)
        {
            // first determine the target for the compression
            StringBuilder   targetFile = new StringBuilder();
            // Target is the work area's Dictation folder plus the source name with .mp3; for
            // example, C:\rec\note.wav becomes the work-area root followed by \Dictation\note.mp3.
            targetFile.Append( CMSConfigurationSettings.AppSettings["cms.workarea.root"]);
            targetFile.Append(@"\Dictation\");
            targetFile.Append( Path.GetFileNameWithoutExtension( filename ) );
            targetFile.Append( ".mp3" );

            string mp3Filename = targetFile.ToString();

            if (File.Exists(mp3Filename))
            {
                // A read-only attribute would make File.Delete fail, so attributes are reset
                // first. The old mp3 is removed before the compressor check, even when no
                // compression then runs.
                File.SetAttributes( mp3Filename, FileAttributes.Normal );
               File.Delete( mp3Filename );
            }

            targetFile =  new StringBuilder();
            // Arguments are the configured options followed by the quoted source path and the
            // quoted target path; the quotes keep paths with spaces whole.
            targetFile.Append( CMSConfigurationSettings.AppSettings["cms.dictation.compressor.arguments"]);
            targetFile.Append(@" """);
            targetFile.Append( filename );
            targetFile.Append( @"""" );
            targetFile.Append( @" """);
            targetFile.Append(mp3Filename);
            targetFile.Append(@"""");

            ProcessStartInfo processStartInfo = new ProcessStartInfo();

            processStartInfo.FileName = CMSConfigurationSettings.AppSettings["cms.dictation.compressor"];

            if (!File.Exists(processStartInfo.FileName))
            {
                return filename;
            }

            processStartInfo.Arguments = targetFile.ToString();
            processStartInfo.CreateNoWindow = true;
            processStartInfo.WindowStyle  = ProcessWindowStyle.Hidden;

            Process process = Process.Start(processStartInfo);
            // Blocks until the compressor exits. The mp3 path is returned whatever the exit code,
            // and GetCompressedAudioFile then checks that the file exists.
            process.WaitForExit();

            return mp3Filename;
        }

    }
}
