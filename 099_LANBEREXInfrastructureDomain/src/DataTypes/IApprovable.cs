namespace LANBEREX.Infrastructure.Domain.DataTypes {
    /// <summary>
    /// Interface defining an object which can be approved
    /// </summary>
    public interface IApprovable {
        /// <summary>
        /// Subject type and id together identify the item awaiting approval.
        /// </summary>
        string SubjectType { get; }
        long SubjectId { get; }
        string GetSubjectName();
        string GetSubjectDescription();
        bool IsMatterRelated { get; }
    }
}
