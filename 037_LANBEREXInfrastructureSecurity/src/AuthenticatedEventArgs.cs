/*
 * Serializable event data describing a completed authentication: the user with their groups and
 * roles, plus an optional Employee and the Entity tied to it. Every constructor ends in the Entity
 * overload, which sets the four core properties.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using System;


namespace LANBEREX.Infrastructure.Security
{
    [Serializable]
    public class AuthenticatedEventArgs : ExtensionEventArgs
    {
        public AuthenticatedEventArgs(User user, Group[] groups, Role[] roles)
            : this(user, groups, roles, (Entity)null)
        {
     
        }    
        /// <summary>
        /// A null employee gives a null Entity; otherwise Entity is taken from employee.Entity.
        /// </summary>
        public AuthenticatedEventArgs(User user, Group[] groups, Role[] roles, Employee employee)
            : this(user, groups, roles, employee == null ? null : employee.Entity)
        {
            Employee = employee;
        }
        
        public AuthenticatedEventArgs(User user, Group[] groups, Role[] roles, Entity entity)
		{
            User = user;
            Roles = roles;
            Groups = groups;
            Entity = entity;
		}

		public User User { get; set; }
		public Group[] Groups { get; set; }
		public Entity Entity { get; set; }
		public Role[] Roles { get; set; }
		public Employee Employee { get; set; }
    }
}
