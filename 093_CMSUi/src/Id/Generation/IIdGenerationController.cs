using System;
using System.Windows.Forms;
using CMS.Business.DataDriven;

namespace CMS.Ui.Id.Generation
{
    /// <summary>
    /// Documentation to help with the id generation.  Whenever the id generation is setup
    /// the user needs to be aware of all the available generators and what they will
    /// produce once a name is worked out.
    /// 
    /// First when the setup starts the user is presentated with the available name
    /// generators.  The user is then allowed to choose the preferred option.  Depending
    /// on the generator the user may be required to supply more information.  For example
    /// the company name generator requires the user to supply a company name but the
    /// matter name generator doesn't.
    /// 
    /// Once the setup is completed the user will be presented with a preview.  This will
    /// be a string built up of what ever the id generator took from the users input.
    /// 
    /// Whenever the user commits the name there will be a check to ensure that the
    /// generator produces a unique name.  If it doesn't then the uses is reminded
    /// that the name is not valid and they will be presented with another chance to enter
    /// a valid name.  There are 3 tiers of protection put in place to avoid duplicate
    /// names.
    ///
    /// Outside of the wizard controller there is a property that states whether or not
    /// this setup is using an id generator.  This is particularly usful in the case of a
    /// matter where setting the matter name will cause the representation to auto update
    /// itself causing the user to enter their own name.
    /// </summary>
    public interface IIdGenerationController
    {
        /// <summary>
        /// Call Initialise before HasGenerators or ShowView so the controller knows which
        /// descriptor is being named.
        /// </summary>
        void Initialise(IDDInfoDescriptor ddDes);

        Boolean HasGenerators();
        
        DialogResult ShowView();

        IIdGenerationView GetView();

        /// <summary>
        /// Restricts the generators offered to those that support this type for the associated
        /// descriptor.
        /// </summary>
        void SetSupportedTypes(IDDInfoDescriptor assInfoDes, Type generatedType);
    
        /// <summary>
        /// genId identifies the generator chosen in the view.
        /// </summary>
        void HandleIdGeneratorSelection(string genId);
    
        // Called by the view to pass off information contributed by any of
        // the controls
        void ContributeTextChanged(IDNameListViewItem idNameItem);

        // Generates the new id
        string ConstructGeneratedName();

        // Commits and confirms/denies the selection by the user / generator
        string CommitGeneratedName();

        // Performs all sorts of housekeeping cleanup etc after the name is confirmed.
        void PostCommitName(IDDInfoDescriptor namedInfo);

        /// <summary>
        /// True when the name comes from a generator rather than from the user's own input.
        /// </summary>
        bool IsUsingGenerator { get; }
    }
}
