/*
 * Event data that carries a list of entity involvements together with a text.
 */
using System;
using System.Collections.Generic;

namespace CMS.Ui.Forms.Entity;

public class EntityInvolvementControlEventArgs : EventArgs
{
    public List<CMS.Business.DataDriven.EntityInvolvement> Involvements { get; set; }

    public string Text { get; set; }
}
