namespace WelroNix.NorsaLia {
    using System;
    using System.ComponentModel;

    // The INameCreationService members of nxNameCreationService.
    public partial class nxNameCreationService {
        /// <summary>
        /// The type name with a lower-case first letter and the lowest number from 1 up that no
        /// component of the container holds yet: nxPanel1, then nxPanel2.
        /// </summary>
        public string CreateName(IContainer container, Type dataType) {
            string baseName = char.ToLower(dataType.Name[0]) + dataType.Name.Substring(1);
            int i = 1;
            if (container != null) {
                while (container.Components[baseName + i] != null)
                    i++;
            }
            return baseName + i;
        }

        /// <summary>
        /// A valid name starts with a letter or an underscore and holds only letters, digits and
        /// underscores.
        /// </summary>
        public bool IsValidName(string name) {
            if (string.IsNullOrEmpty(name))
                return false;
            if (!char.IsLetter(name[0]) && name[0] != '_')
                return false;
            foreach (char c in name) {
                if (!char.IsLetterOrDigit(c) && c != '_')
                    return false;
            }
            return true;
        }

        public void ValidateName(string name) {
            if (!IsValidName(name))
                throw new ArgumentException("'" + name + "' is not a valid component name.", "name");
        }
    }
}
