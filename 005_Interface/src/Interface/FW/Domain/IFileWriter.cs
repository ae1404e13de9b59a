/*
 * Contract for writing outcomes back as files. Every method except ModifyFileExtension takes a POS
 * file name reference. The methods that report an error, result, receipt or continue request also
 * take an event number. FolderPath can only be set, never read, through this interface.
 */
using Mivolin.Integ.Domain;

namespace Interface.FW.Domain
{
    public interface IFileWriter
    {
        //-----------------------------PROPERTIES------------------------------
        #region Properties

        string FolderPath { set; }

        #endregion


        //-----------------------------METHODS------------------------------
        #region Methods

        void ErrorOccurred(Error error, string posFileNameReference, int eventNumber);

        void TransactionComplete(Transaction transaction, string posFileNameReference, int eventNumber);
        /// <summary>
        /// Same as the overload above, plus a flag for whether the tip amount is returned.
        /// </summary>
        void TransactionComplete(Transaction transaction, string posFileNameReference, bool returnTipAmount, int eventNumber);

        void ReceiptReturned(Receipt receipt, string posFileNameReference, int eventNumber);

        string ModifyFileExtension(string filePath, string newExtension);
        
        void ContinueLastTransaction(string posFileNameReferenceToContinue, string posFileNameReference, int eventNumber);

        void DeletePreviousFilesWithSamePosFileNameReference(string posFileNameReference);

        #endregion
    }
}
