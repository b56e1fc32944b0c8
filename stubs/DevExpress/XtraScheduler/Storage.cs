// Stand-in for DevExpress (DevExpress.XtraScheduler): the scheduler storage. It keeps the appointments (with
// the custom fields its mappings name) and the resource settings, and tells the controls showing it when
// its content changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.XtraScheduler
{
    public enum FieldValueType { Object, String }
    public enum ColorSavingType { OleColor, Color }

    public class AppointmentCustomFieldMapping
    {
        public AppointmentCustomFieldMapping(string name, string member, FieldValueType valueType) { Name = name; Member = member; ValueType = valueType; }
        public string Name { get; private set; }
        public string Member { get; private set; }
        public FieldValueType ValueType { get; private set; }
    }

    public class AppointmentCustomFieldMappingCollection : List<AppointmentCustomFieldMapping> { }

    public class AppointmentStorage : IEnumerable<Appointment>
    {
        readonly SchedulerStorage owner;
        readonly List<Appointment> items = new List<Appointment>();

        internal AppointmentStorage(SchedulerStorage owner) { this.owner = owner; }

        public AppointmentCustomFieldMappingCollection CustomFieldMappings { get; } = new AppointmentCustomFieldMappingCollection();
        /// <summary>Whether an appointment may belong to several resources (kept).</summary>
        public bool ResourceSharing { get; set; }
        public int Count { get { return items.Count; } }
        public Appointment this[int index] { get { return items[index]; } }

        public void Add(Appointment appointment)
        {
            appointment.Storage = owner;
            items.Add(appointment);
            owner.OnChanged();
        }

        public void AddRange(Appointment[] appointments)
        {
            foreach (var appointment in appointments) appointment.Storage = owner;
            items.AddRange(appointments);
            owner.OnChanged();
        }

        public void Remove(Appointment appointment)
        {
            if (!items.Remove(appointment)) return;
            appointment.Storage = null;
            owner.OnChanged();
        }

        public void Clear()
        {
            items.Clear();
            owner.OnChanged();
        }

        /// <summary>Whether the appointment has not been added to the storage yet.</summary>
        public bool IsNewAppointment(Appointment appointment)
        {
            var pattern = appointment.RecurrencePattern ?? appointment;
            return !items.Contains(pattern);
        }

        public IEnumerator<Appointment> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ResourceStorage
    {
        public ColorSavingType ColorSaving { get; set; }
    }

    public class SchedulerStorage : Component, ISupportInitialize
    {
        readonly AppointmentStorage appointments;
        int updateCount;
        bool changedWhileLocked;

        /// <summary>Raised when appointments are added, removed or changed (once, at EndUpdate, while updates are batched).</summary>
        internal event EventHandler Changed;

        public SchedulerStorage() { appointments = new AppointmentStorage(this); }

        public AppointmentStorage Appointments { get { return appointments; } }
        public ResourceStorage Resources { get; } = new ResourceStorage();

        /// <summary>A new appointment of this kind, with the custom fields of the storage's mappings (not added yet).</summary>
        public Appointment CreateAppointment(AppointmentType type)
        {
            return new Appointment(type, appointments.CustomFieldMappings.Select(m => m.Name)) { Storage = this };
        }

        public void BeginUpdate() { updateCount++; }

        public void EndUpdate()
        {
            if (updateCount > 0 && --updateCount == 0 && changedWhileLocked) OnChanged();
        }

        internal void OnChanged()
        {
            changedWhileLocked = updateCount > 0;
            if (!changedWhileLocked) Changed?.Invoke(this, EventArgs.Empty);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
