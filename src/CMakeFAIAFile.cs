namespace FAIAObjects {
	using System;
	using System.ComponentModel;

	/// <summary>
	/// Générateur de fichier FAIA
	/// </summary>
	public class CMakeFAIAFile : BackgroundWorker {
		/// <summary>
		/// Progress counter; it only grows and is clamped to nbdonneesmax, so the reported
		/// percentage stays within 0 to 100.
		/// </summary>
		private int nbdonneespos;
		private int nbdonneesmax;
		internal CFAIAParams FAIAParams;
		private DoWorkEventArgs myeventcancel;

		/// <summary>
		/// Reads the Cancel flag of the running DoWork event; false before the first run starts.
		/// </summary>
		internal bool HasCancelled { get { return (myeventcancel == null) ? false : myeventcancel.Cancel; } }
		
		/// <summary>
		/// Initialiser un nouveau Générateur de fichier FAIA
		/// </summary>
		public CMakeFAIAFile() {
			// Both flags must be set, or ReportProgress and CancelAsync throw
			// InvalidOperationException.
			WorkerReportsProgress = true;
			WorkerSupportsCancellation = true;
			DoWork += new DoWorkEventHandler(makefaiaworker_DoWork);
		}
		/// <summary>
		/// Fait avancer la progression et signale le pourcentage atteint
		/// </summary>
		internal void AddValue(int _value) {
			// Every progress step is also a cancellation checkpoint, so long loops that report
			// progress can be stopped.
			CancelWork();
			if (nbdonneespos < nbdonneesmax) {
				nbdonneespos += _value;
				if (nbdonneespos > nbdonneesmax) {
					nbdonneespos = nbdonneesmax;
				}
			}
			//On a un affichage bizarre sans le sleep suivant !
			System.Threading.Thread.Sleep(10);
			// Integer division truncates, e.g. 37 of 120 gives 30. A zero nbdonneesmax throws
			// DivideByZeroException.
			int pourcentage = (nbdonneespos * 100) / nbdonneesmax;
			ReportProgress(pourcentage);
		}
		/// <summary>
		/// Marque le traitement comme annulé s'il y a une demande d'annulation
		/// </summary>
		internal void CancelWork() {
			// Setting e.Cancel lets RunWorkerCompleted see Cancelled, and later steps of DoWork
			// skip their work.
			if (CancellationPending && myeventcancel != null) {
				myeventcancel.Cancel = true;
			}
		}

		/// <summary>
		/// Deleting a missing file is not an error; with _withexception false any failure is
		/// silently ignored.
		/// </summary>
		private void DeleteXMLBuildFilename(bool _withexception, string _filename) {
			try {
				if (System.IO.File.Exists(_filename)) {
					System.IO.File.Delete(_filename);
				}
			} catch (Exception ex) {
				if (_withexception) {
					// Only the message is kept; the original exception type and stack trace are
					// lost.
					throw new Exception(ex.Message);
				}
			}
		}

		private void makefaiaworker_DoWork(object sender, DoWorkEventArgs e) {
			//On réinitialise les données privées
			nbdonneespos = 0;
			// Each step below runs only while e.Cancel is still false, so a cancellation skips
			// every remaining step.
			Data.CAuditFile theauditfile = null;
			// Set once the previous final file is removed for the copy; until then a failure keeps it.
			bool copiecommencee = false;
			FAIAParams = (CFAIAParams)(e.Argument);

			try {
				//On garde la référence sur les données de l'événement DoWorkEventArgs
				myeventcancel = e;
				// The audit file gets this worker so it can report progress and check for
				// cancellation.
				theauditfile = new Data.CAuditFile(this);
				//Quelques contrôles préalables au traitement
				if (e.Cancel == false) {
					//On commence par calculer le nombre de donnée à traiter pour la barre de progression
					SqlData.CAccessLengthData thedata = new SqlData.CAccessLengthData(FAIAParams.DbiTypeOfDb,
																													FAIAParams.IciInfoOfData, 
																													FAIAParams.Exercice, 
																													FAIAParams.DateDebut, 
																													FAIAParams.DateFinal,
																													FAIAParams.IsConsolidate);
					// Must be set before any AddValue call, since it is the divisor for the
					// percentage.
					nbdonneesmax = thedata.NombreDonnees;
				}
				//Maintenant que l'on est bien sur des données, on génère la construction du fichier interne
				if (e.Cancel == false) {
					// Exercice is passed for both the start and the end year.
					theauditfile.FAIABuildDocument(	FAIAParams.Exercice, 
																					FAIAParams.DateDebut, 
																					FAIAParams.Exercice, 
																					FAIAParams.DateFinal, 
																					FAIAParams.IsConsolidate);
				}
				//S'il n'y a pas eu d'interruptions, on génère le fichier xml final à partir du fichier interne
				if (e.Cancel == false) {
					// The XML is written to the temporary name first, so a failed build never
					// overwrites an existing final file.
					theauditfile.FAIACreateDocument(FAIAParams.XMLFileNameTemp);
				}
				//Si tout c'est bien passés et si le nom temporaire est bien différent du nom définitif alors on détruit l'ancien fichier s'il existe
				//et on transfère l'information depuis le  nom temporaire vers le nom définitif
				if (e.Cancel == false) {
					// Compared case-insensitively and trimmed, because Windows paths ignore case.
					// When both names match, the temporary file is the final one.
					if (FAIAParams.XMLFileNameDest.Trim().ToLower() != FAIAParams.XMLFileNameTemp.Trim().ToLower()) {
						// File.Copy does not overwrite, so the old destination must be removed
						// first.
						DeleteXMLBuildFilename(true, FAIAParams.XMLFileNameDest);
						copiecommencee = true;
						System.IO.File.Copy(FAIAParams.XMLFileNameTemp, FAIAParams.XMLFileNameDest);
						DeleteXMLBuildFilename(true, FAIAParams.XMLFileNameTemp);
					}
					//On informe de la fin du processus
					AddValue(6);
				}
			} catch (Exception ex) {
				// The final file is removed only when the copy had begun to replace it; the temporary
				// file is removed in finally, unless it bears the final file's name.
				if (copiecommencee) {
					DeleteXMLBuildFilename(false, FAIAParams.XMLFileNameDest);
				}
				//On indique que ca pas marché
				e.Cancel = true;
				// Rethrown, so the BackgroundWorker reports it through
				// RunWorkerCompletedEventArgs.Error.
				throw new Exception(ex.Message);
			} finally {
				// When the two names are identical this must not run, or the finished file would
				// be deleted.
				if (FAIAParams.XMLFileNameDest.Trim().ToLower() != FAIAParams.XMLFileNameTemp.Trim().ToLower()) {
					//Destruction des fichiers temporaires
					DeleteXMLBuildFilename(false, FAIAParams.XMLFileNameTemp);
				}
				theauditfile = null;
				// Cleared after each run; a new run takes its parameters from e.Argument again.
				FAIAParams = null;
			}
		}
	}
}
