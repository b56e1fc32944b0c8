using System;

namespace CMS.Business.FreeImageAPI
{
 /// <summary>
 /// Declares a library wide output function
 /// </summary>
 /// <param name="format">The format of the current image.</param>
 /// <param name="msg">The message passed.</param>
 public delegate void FreeImage_OutputMessageFunction(FIF format, String msg);
}
