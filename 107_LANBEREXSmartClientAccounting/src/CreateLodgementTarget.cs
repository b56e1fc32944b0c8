/*
 * Pairs a UILodgement with a delegate that takes a LodgementUpdate, and runs no logic of its own.
 */
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.Accounting.Interface.DataTypes;
using System;

namespace LANBEREX.SmartClient.Accounting
{
    public class CreateLodgementTarget
    {
        public UILodgement Lodgement { get; set; }
        public Action<LodgementUpdate> OnCommit { get; set; }
    }
}
