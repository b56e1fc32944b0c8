/*
 * Internal delegate signatures that take either an array of dates or two forms.
 */
using System;
using System.Windows.Forms;

namespace CMS.Ui.Forms
{
    internal delegate void ThreadSafeMethod(DateTime[] dates);

    internal delegate void ThreadSafeXMethod(Form f, Form p);
}
