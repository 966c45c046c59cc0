/*
 * Carries one document's batch outcome: its path, an optional result, the overall status and any
 * exception.
 */
using System.Windows.Forms;

namespace EvdaTra;

internal class BatchDocumentProcessingResults
{
	public string								DocumentPath {get; set;}
	public JaldeNia.Common.IDocumentProcessingResult?		Result {get; set;}
	public JaldeNia.Common.DocumentProcessingStatus		OverallStatus {get; set;}
	public Exception?							Exception {get; set;}
}
