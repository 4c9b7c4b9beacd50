/*
 * A partial class implementing INameCreationService, whose constructor only calls the base
 * constructor.
 */
namespace WelroNix.NorsaLia {
    using System.ComponentModel.Design.Serialization;
    using System.Windows.Forms;

    public partial class nxNameCreationService : INameCreationService {
        public nxNameCreationService() : 
                base() {
        }
    }
}
