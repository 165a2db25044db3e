namespace Telerik.Data.Dsl.DslPackage
{
	public class UpdateDatabaseSetupViewModel : Telerik.OpenAccess.Common.UI.PartViewModel<Telerik.OpenAccess.Common.UI.IUpdateDatabaseSetupView> // line 53
	{ // line 54
		private bool runWorker; // line 55
		private EnvDTE.Project project;

		private bool isTreeLoadingMessageVisible; // line 57

		private bool isExpanded; // line 59

		private bool isSelected; // line 61

		private bool shouldCreateDatabase; // line 63

		private bool shouldMigrateDatabase; // line 65

		private string description; // line 67

		private string filterText; // line 69

		private string modelName; // line 71

		private string treeLoadingMessage; // line 73

		private System.ComponentModel.BackgroundWorker diffBgWorker; // line 75

		private Telerik.OpenAccess.Metadata.ChangeSetEntry changeSet; // line 77

		private Telerik.OpenAccess.Common.UI.ChangeSetEntryItem changeSetModel; // line 79

		private System.Collections.Generic.Dictionary<Telerik.Data.Dsl.Schema.UpdateDatabaseOperation, string> operationDescription; // line 81

		private System.Windows.Input.ICommand selectAllCommand; // line 83

		private System.Windows.Input.ICommand deselectAllCommand; // line 85

		private System.Windows.Input.ICommand expandAllCommand; // line 87

		private System.Windows.Input.ICommand collapseAllCommand; // line 89

		private System.Windows.Input.ICommand itemDoubleClickCommand; // line 91

		private System.Windows.Input.ICommand enterPressedCommand; // line 93

		private System.Windows.Input.ICommand spaceBarPressedCommand; // line 95

		private System.Collections.Generic.IList<Telerik.OpenAccess.Common.UI.ChangeSetEntryItem> changeEntryItems; // line 97

		private Telerik.OpenAccess.Metadata.MetadataContainer actualModel; // line 99

		private Telerik.OpenAccess.Metadata.MetadataContainer backendDatabaseModel; // line 101

		private Telerik.OpenAccess.Metadata.MetadataContainer actualDefaultMappedModel; // line 103

		private Telerik.Data.Dsl.ModelSettings modelSettings; // line 105

		private Telerik.Data.Dsl.Schema.UpdateDatabaseOperation operation; // line 107

		private bool errorOnDatabaseRead; // line 109

		private Telerik.OpenAccess.Common.UI.TooltipData createDatabaseDescription; // line 111

		private Telerik.OpenAccess.Common.UI.TooltipData migrateDatabaseDescription; // line 113

		private Telerik.OpenAccess.Common.UI.TooltipData dropTablesInDatabaseDescription; // line 115

		private bool shouldShowHint; // line 117

		private Telerik.OpenAccess.Metadata.ShowHintChangeSetEntryVisitor showHintChangeSetEntryVisitor; // line 119

		private bool enableShowAllTables; // line 121

		private bool showAllTables; // line 123

		public UpdateDatabaseSetupViewModel() // line 138
			:
			this(new Telerik.OpenAccess.Common.UI.UpdateDatabaseSetupView()) // line 139
		{ // line 141
		} // line 142

		public UpdateDatabaseSetupViewModel(Telerik.OpenAccess.Common.UI.IUpdateDatabaseSetupView view) // line 144
		: // line 145
			base(view) // line 146
		{ // line 148
			diffBgWorker = new System.ComponentModel.BackgroundWorker(); // line 149
			diffBgWorker.WorkerSupportsCancellation = true; // line 150
			diffBgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(OnRunWorkerCompleted); // line 151
			diffBgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(BackgroundWorkerDoWork); // line 152
			actualDefaultMappedModel = null; // line 154
		} // line 155

		public override string Title // line 157
		{ // line 157
			get // line 158
			{ // line 158
				return "Select Changes"; // line 159
			} // line 160
		} // line 161

		public override string SubTitle // line 163
		{ // line 163
			get // line 164
			{ // line 164
				return "Selected changes will be applied to your database schema."; // line 165
			} // line 166
		} // line 167

		public override string ShortName // line 169
		{ // line 169
			get // line 170
			{ // line 170
				return string.Empty; // line 171
			} // line 172
		} // line 173

		public string FilterText // line 175
		{ // line 175
			get // line 176
			{ // line 176
				return filterText; // line 177
			} // line 178

			set // line 180
			{ // line 180
				if (!string.Equals(filterText, value)) // line 181
				{ // line 182
					filterText = value; // line 184
					this.OnPropertyChanged("FilterText"); // line 186
					// Filtering is applied to the whole tree on every change of text; an empty
					// string is passed by UpdateViewFromModel when the page loads.
					ChangeSetEntryItemWorker.DepthFirstSearch(ChangeSetEntryItems, FilterText); // line 188
				} // line 189
			} // line 190
		} // line 191

		public string Description // line 193
		{ // line 193
			get // line 194
			{ // line 194
				return description; // line 195
			} // line 196

			set // line 198
			{ // line 198
				if (!string.Equals(description, value)) // line 199
				{ // line 200
					description = value; // line 202
					this.OnPropertyChanged("Description"); // line 204
				} // line 205
			} // line 206
		} // line 207

		public bool IsExpanded // line 209
		{ // line 209
			get // line 210
			{ // line 210
				return isExpanded; // line 211
			} // line 212

			set // line 214
			{ // line 214
				if (isExpanded != value) // line 215
				{ // line 216
					isExpanded = value; // line 218
					this.OnPropertyChanged("IsExpanded"); // line 220
				} // line 221
			} // line 222
		} // line 223

		public bool IsSelected // line 225
		{ // line 225
			get // line 226
			{ // line 226
				return isSelected; // line 227
			} // line 228

			set // line 230
			{ // line 230
				if (isSelected != value) // line 231
				{ // line 232
					isSelected = value; // line 234
					this.OnPropertyChanged("IsSelected"); // line 236
				} // line 237
			} // line 238
		} // line 239

		public Telerik.Data.Dsl.Schema.UpdateDatabaseOperation Operation // line 241
		{ // line 241
			get // line 242
			{ // line 242
				return operation; // line 243
			} // line 244

			set // line 246
			{ // line 246
				if (operation != value) // line 247
				{ // line 248
					operation = value; // line 250
					this.OnPropertyChanged("Operation"); // line 252
					// Dropping tables is only meaningful when migrating an existing database.
					EnableShowAllTables = operation == Telerik.Data.Dsl.Schema.UpdateDatabaseOperation.Migrate; // line 254
					ChangeOperation(); // line 256
				} // line 257
				// Runs even when the value is unchanged, so the description is refreshed on every
				// assignment. Any value not in OperationDescription throws KeyNotFoundException.
				Description = OperationDescription[Operation]; // line 259
			} // line 260
		} // line 261

		/// <summary>
		/// Runs a fresh diff when the operation or the show-all-tables option changes. A
		/// BackgroundWorker cannot be started while busy, so a request made during a run only sets
		/// RunWorker, and OnRunWorkerCompleted starts the next run. Several requests made during
		/// one run collapse into a single rerun.
		/// </summary>
		private void ChangeOperation() // line 263
		{ // line 263
			if (diffBgWorker.IsBusy) // line 264
			{ // line 265
				RunWorker = true; // line 266
				return; // line 267
			} // line 268
			RunBackgroundWorker(); // line 270
		} // line 271

		public System.Windows.Input.ICommand SelectAllCommand // line 273
		{ // line 273
			get // line 274
			{ // line 274
				if (selectAllCommand == null) // line 275
				{ // line 276
					selectAllCommand = new Telerik.OpenAccess.Common.UI.RelayCommand(new System.Action<object>(SelectAllAction)); // line 277
				} // line 278
				return selectAllCommand; // line 280
			} // line 281
		} // line 282

		public System.Windows.Input.ICommand DeselectAllCommand // line 284
		{ // line 284
			get // line 285
			{ // line 285
				if (deselectAllCommand == null) // line 286
				{ // line 287
					deselectAllCommand = new Telerik.OpenAccess.Common.UI.RelayCommand(new System.Action<object>(DeselectAllAction)); // line 288
				} // line 289
				return deselectAllCommand; // line 291
			} // line 292
		} // line 293

		public System.Windows.Input.ICommand ExpandAllCommand // line 295
		{ // line 295
			get // line 296
			{ // line 296
				if (expandAllCommand == null) // line 297
				{ // line 298
					expandAllCommand = new Telerik.OpenAccess.Common.UI.RelayCommand(new System.Action<object>(ExpandAllAction)); // line 299
				} // line 300
				return expandAllCommand; // line 302
			} // line 303
		} // line 304

		public System.Windows.Input.ICommand CollapseAllCommand // line 306
		{ // line 306
			get // line 307
			{ // line 307
				if (collapseAllCommand == null) // line 308
				{ // line 309
					collapseAllCommand = new Telerik.OpenAccess.Common.UI.RelayCommand(new System.Action<object>(CollapseAllAction)); // line 310
				} // line 311
				return collapseAllCommand; // line 313
			} // line 314
		} // line 315

		public System.Windows.Input.ICommand ItemDoubleClickCommand // line 317
		{ // line 317
			get // line 318
			{ // line 318
				if (itemDoubleClickCommand == null) // line 319
				{ // line 320
					itemDoubleClickCommand = new Telerik.OpenAccess.Common.UI.RelayCommand(new System.Action<object>(ToggleChangeSetEntryItemState)); // line 321
				} // line 322
				return itemDoubleClickCommand; // line 324
			} // line 325
		} // line 326

		public System.Windows.Input.ICommand EnterPressedCommand // line 328
		{ // line 328
			get // line 329
			{ // line 329
				if (enterPressedCommand == null) // line 330
				{ // line 331
					enterPressedCommand = new Telerik.OpenAccess.Common.UI.RelayCommand(new System.Action<object>(ToggleChangeSetEntryItemCollapseState)); // line 332
				} // line 333
				return enterPressedCommand; // line 335
			} // line 336
		} // line 337

		public System.Windows.Input.ICommand SpaceBarPressedCommand // line 339
		{ // line 339
			get // line 340
			{ // line 340
				if (spaceBarPressedCommand == null) // line 341
				{ // line 342
					spaceBarPressedCommand = new Telerik.OpenAccess.Common.UI.RelayCommand(new System.Action<object>(ToggleChangeSetEntryItemState)); // line 343
				} // line 344
				return spaceBarPressedCommand; // line 346
			} // line 347
		} // line 348

		public System.Collections.Generic.Dictionary<Telerik.Data.Dsl.Schema.UpdateDatabaseOperation, string> OperationDescription // line 350
		{ // line 350
			get // line 351
			{ // line 351
				if (operationDescription == null) // line 352
				{ // line 353
					operationDescription = new System.Collections.Generic.Dictionary<Telerik.Data.Dsl.Schema.UpdateDatabaseOperation, string>(); // line 354
					operationDescription.Add(Telerik.Data.Dsl.Schema.UpdateDatabaseOperation.Create, "Create operation description"); // line 355
					operationDescription.Add(Telerik.Data.Dsl.Schema.UpdateDatabaseOperation.Migrate, "Migrate operation description"); // line 356
				} // line 357
				return operationDescription; // line 359
			} // line 360
		} // line 361

		public System.Collections.Generic.IList<Telerik.OpenAccess.Common.UI.ChangeSetEntryItem> ChangeSetEntryItems // line 363
		{ // line 363
			get // line 364
			{ // line 364
				return changeEntryItems; // line 365
			} // line 366

			set // line 368
			{ // line 368
				if (changeEntryItems != value) // line 369
				{ // line 370
					changeEntryItems = value; // line 372
					this.OnPropertyChanged("ChangeSetEntryItems"); // line 374
				} // line 375
			} // line 376
		} // line 377

		public EnvDTE.Project Project // line 379
		{ // line 379
			get // line 380
			{ // line 380
				return project; // line 381
			} // line 382
		} // line 383

		public string ModelName // line 385
		{ // line 385
			get // line 386
			{ // line 386
				return modelName; // line 387
			} // line 388

			set // line 390
			{ // line 390
				if (modelName != value) // line 391
				{ // line 392
					modelName = value; // line 394
					this.OnPropertyChanged("ModelName"); // line 396
				} // line 397
			} // line 398
		} // line 399

		public string TreeLoadingMessage // line 401
		{ // line 401
			get // line 402
			{ // line 402
				return treeLoadingMessage; // line 403
			} // line 404

			set // line 406
			{ // line 406
				if (treeLoadingMessage != value) // line 407
				{ // line 408
					treeLoadingMessage = value; // line 410
					this.OnPropertyChanged("TreeLoadingMessage"); // line 412
				} // line 413
			} // line 414
		} // line 415

		public bool IsTreeLoadingMessageVisible // line 417
		{ // line 417
			get // line 418
			{ // line 418
				return isTreeLoadingMessageVisible; // line 419
			} // line 420

			set // line 422
			{ // line 422
				if (isTreeLoadingMessageVisible != value) // line 423
				{ // line 424
					isTreeLoadingMessageVisible = value; // line 426
					this.OnPropertyChanged("IsTreeLoadingMessageVisible"); // line 428
				} // line 429
			} // line 430
		} // line 431

		public bool ShouldCreateDatabase // line 433
		{ // line 433
			get // line 434
			{ // line 434
				return shouldCreateDatabase; // line 435
			} // line 436

			set // line 438
			{ // line 438
				if (shouldCreateDatabase != value) // line 439
				{ // line 440
					shouldCreateDatabase = value; // line 442
					// The create and migrate flags are kept mutually exclusive, and the operation
					// follows them through SetOperation.
					shouldMigrateDatabase = !value; // line 444
					SetOperation(); // line 445
					this.OnPropertyChanged("ShouldCreateDatabase"); // line 447
					this.OnPropertyChanged("ShouldMigrateDatabase"); // line 449
				} // line 450
			} // line 451
		} // line 452

		public bool ShouldMigrateDatabase // line 454
		{ // line 454
			get // line 455
			{ // line 455
				return shouldMigrateDatabase; // line 456
			} // line 457

			set // line 459
			{ // line 459
				if (shouldMigrateDatabase != value) // line 460
				{ // line 461
					shouldMigrateDatabase = value; // line 463
					shouldCreateDatabase = !value; // line 465
					SetOperation(); // line 466
					this.OnPropertyChanged("ShouldMigrateDatabase"); // line 468
					this.OnPropertyChanged("ShouldCreateDatabase"); // line 470
				} // line 471
			} // line 472
		} // line 473

		public bool ShouldShowHint // line 475
		{ // line 475
			get // line 476
			{ // line 476
				return shouldShowHint; // line 477
			} // line 478

			set // line 480
			{ // line 480
				if (shouldShowHint != value) // line 481
				{ // line 482
					shouldShowHint = value; // line 484
					this.OnPropertyChanged("ShouldShowHint"); // line 486
				} // line 487
			} // line 488
		} // line 489

		public Telerik.OpenAccess.Common.UI.TooltipData CreateDatabaseDescription // line 491
		{ // line 491
			get // line 492
			{ // line 492
				return createDatabaseDescription; // line 493
			} // line 494
		} // line 495

		public Telerik.OpenAccess.Common.UI.TooltipData MigrateDatabaseDescription // line 497
		{ // line 497
			get // line 498
			{ // line 498
				return migrateDatabaseDescription; // line 499
			} // line 500
		} // line 501

		public Telerik.OpenAccess.Common.UI.TooltipData DropTablesInDatabaseDescription // line 503
		{ // line 503
			get // line 504
			{ // line 504
				return dropTablesInDatabaseDescription; // line 505
			} // line 506
		} // line 507

		internal Telerik.OpenAccess.Metadata.ShowHintChangeSetEntryVisitor ShowHintChangeSetEntryVisitor // line 509
		{ // line 509
			get // line 510
			{ // line 510
				if (showHintChangeSetEntryVisitor == null) // line 511
				{ // line 513
					showHintChangeSetEntryVisitor = new Telerik.OpenAccess.Metadata.ShowHintChangeSetEntryVisitor(); // line 514
				} // line 515
				return showHintChangeSetEntryVisitor; // line 517
			} // line 518
		} // line 519

		internal void SetOperation() // line 521
		{ // line 521
			if (ShouldCreateDatabase) // line 522
			{ // line 523
				Operation = Telerik.Data.Dsl.Schema.UpdateDatabaseOperation.Create; // line 524
				return; // line 525
			} // line 526
			Operation = Telerik.Data.Dsl.Schema.UpdateDatabaseOperation.Migrate; // line 528
		} // line 529

		internal Telerik.OpenAccess.Metadata.MetadataContainer ActualModel // line 531
		{ // line 531
			get // line 532
			{ // line 532
				return actualModel; // line 533
			} // line 534
		} // line 535

		internal Telerik.OpenAccess.Metadata.MetadataContainer ModelForChangeSet // line 537
		{ // line 537
			get // line 538
			{ // line 538
				// The show-all-tables model is used only after a run that built it; otherwise the
				// default-mapped model is compared.
				if (actualDefaultMappedModel == null) // line 539
				{ // line 540
					return actualModel; // line 541
				} // line 542
				return actualDefaultMappedModel; // line 544
			} // line 545
		} // line 546

		internal Telerik.OpenAccess.Metadata.MetadataContainer BackendDatabaseModel // line 548
		{ // line 548
			get // line 549
			{ // line 549
				// Create mode compares the model against an empty container, so every model item
				// shows as an addition and no database connection is made. A new empty container
				// is returned on each read and is not cached.
				if (Operation == Telerik.Data.Dsl.Schema.UpdateDatabaseOperation.Create) // line 550
				{ // line 552
					return new Telerik.OpenAccess.Metadata.MetadataContainer(); // line 553
				} // line 554
				// The live schema is read once and cached until Initialize or Deactivate clears
				// it, so toggling options does not reconnect to the database.
				if (backendDatabaseModel == null) // line 555
				{ // line 556
					try // line 557
					{ // line 558
						backendDatabaseModel = GetBackendDatabaseModel(); // line 559
					} // line 560
					catch (System.Exception caught) // line 561
					{ // line 562
						// Only the first read failure shows an error. Later reads retry silently
						// and return null, and errorOnDatabaseRead is never reset here, so later
						// failures stay silent for the lifetime of this instance.
						if (!errorOnDatabaseRead) // line 563
						{ // line 564
							ShowError(caught.Message); // line 565
							errorOnDatabaseRead = true; // line 566
						} // line 567
					} // line 569
				} // line 570
				return backendDatabaseModel; // line 572
			} // line 573
		} // line 574

		internal Telerik.Data.Dsl.ModelSettings ModelSettings // line 576
		{ // line 576
			get // line 577
			{ // line 577
				return modelSettings; // line 578
			} // line 579
		} // line 580

		internal bool RunWorker // line 582
		{ // line 582
			get // line 583
			{ // line 583
				return runWorker; // line 584
			} // line 585

			set // line 587
			{ // line 587
				runWorker = value; // line 588
			} // line 589
		} // line 590

		internal Telerik.OpenAccess.Common.UI.ChangeSetEntryItem ChangeSetModel // line 592
		{ // line 592
			get // line 593
			{ // line 593
				return changeSetModel; // line 594
			} // line 595
		} // line 596

		internal Telerik.OpenAccess.Metadata.ChangeSetEntry ChangeSet // line 598
		{ // line 598
			get // line 599
			{ // line 599
				return changeSet; // line 600
			} // line 601
		} // line 602

		public bool EnableShowAllTables // line 604
		{ // line 604
			get // line 605
			{ // line 605
				return enableShowAllTables; // line 606
			} // line 607

			set // line 609
			{ // line 609
				enableShowAllTables = value; // line 610
				this.OnPropertyChanged("EnableShowAllTables"); // line 612
			} // line 613
		} // line 614

		public bool ShowAllTables // line 616
		{ // line 616
			get // line 617
			{ // line 617
				return showAllTables; // line 618
			} // line 619

			set // line 621
			{ // line 621
				if (showAllTables != value) // line 622
				{ // line 623
					showAllTables = value; // line 625
					this.OnPropertyChanged("ShowAllTables"); // line 627
					ChangeOperation(); // line 629
				} // line 630
			} // line 631
		} // line 632

		public override void Initialize(Telerik.OpenAccess.Metadata.IStoreDataContainer session) // line 634
		{ // line 634
			// Each missing session value shows an error and stops, leaving the page without a
			// model, so Activate later compares with a null model.
			if (session == null) // line 635
			{ // line 636
				ShowError("The dialog session is not initialized."); // line 637
				return; // line 638
			} // line 639
			Telerik.OpenAccess.Metadata.MetadataContainer container = session.GetData<Telerik.OpenAccess.Metadata.MetadataContainer>("MetadataContainer"); // line 641
			if (container == null) // line 642
			{ // line 643
				ShowError("Telerik Data Access metadata is not initialized."); // line 644
				return; // line 645
			} // line 646
			modelSettings = session.GetData<Telerik.Data.Dsl.ModelSettings>("ModelSettings"); // line 648
			if (modelSettings == null) // line 649
			{ // line 650
				ShowError("The model settings are not initialized."); // line 651
				return; // line 652
			} // line 653
			project = session.GetData<EnvDTE.Project>("Project"); // line 655
			if (project == null) // line 656
			{ // line 657
				ShowError("The project item is not initialized."); // line 658
				return; // line 659
			} // line 660
			// Drops the previous tree and cached schema so state from an earlier session cannot be
			// restored into the new diff.
			changeSetModel = null; // line 662
			backendDatabaseModel = null; // line 664
			actualModel = Telerik.OpenAccess.Metadata.MetadataWorker.CloneMetadataContainer(container); // line 666
			// Persistent types are default-mapped on the cloned model so the session's container
			// is not altered by this page.
			Telerik.OpenAccess.Common.UI.DefaultMappingHelper.DefaultMapPersistentTypes(actualModel, ModelSettings.BackendConfigurationSettings.BackendConfiguration); // line 668
			ProcessContainer(ActualModel); // line 670
			UpdateViewFromModel(); // line 672
		} // line 673

		public override void Activate(Telerik.OpenAccess.Metadata.IStoreDataContainer session) // line 675
		{ // line 675
			// Starting is skipped while a run is active; that run already uses the current
			// settings.
			if (!diffBgWorker.IsBusy) // line 676
			{ // line 677
				RunBackgroundWorker(); // line 678
			} // line 679
		} // line 680

		public override void Deactivate(Telerik.OpenAccess.Metadata.IStoreDataContainer session) // line 682
		{ // line 682
			if (session == null) // line 683
			{ // line 684
				return; // line 685
			} // line 686
			// The chosen tree and the schema it was compared against are handed on together.
			// Reading BackendDatabaseModel may trigger a database read if none is cached, and in
			// Create mode it hands on an empty container.
			session.SetData<Telerik.OpenAccess.Common.UI.ChangeSetEntryItem>("ChangeSetModel", changeSetModel); // line 688
			session.SetData<Telerik.OpenAccess.Metadata.MetadataContainer>("BackendMetadataContainer", BackendDatabaseModel); // line 690
			session.SetData<Telerik.Data.Dsl.Schema.UpdateDatabaseOperation>("UpdateDatabaseOperation", Operation); // line 692
			session.SetData<bool>("ShowAllTablesFromDatabase", ShowAllTables); // line 694
			// Cleared so that returning to the page reads the schema afresh.
			backendDatabaseModel = null; // line 696
		} // line 697

		internal virtual void SelectAllAction(object argument) // line 699
		{ // line 699
			ChangeSetEntryItemWorker.BreadthFirstSetChecked(changeSetModel, true); // line 700
		} // line 701

		internal virtual void DeselectAllAction(object argument) // line 703
		{ // line 703
			ChangeSetEntryItemWorker.BreadthFirstSetChecked(changeSetModel, false); // line 704
		} // line 705

		internal virtual void ExpandAllAction(object argument) // line 707
		{ // line 707
			ChangeSetEntryItemWorker.BreadthFirstExpand(changeSetModel, true); // line 708
		} // line 709

		internal virtual void CollapseAllAction(object argument) // line 711
		{ // line 711
			ChangeSetEntryItemWorker.BreadthFirstExpand(changeSetModel, false); // line 712
		} // line 713

		internal virtual void UpdateViewFromModel() // line 715
		{ // line 715
			FilterText = string.Empty; // line 717
			if (ModelSettings == null) // line 719
			{ // line 720
				return; // line 721
			} // line 722
			// Setting Operation may start the diff worker before ShowAllTables is restored, and
			// that second setter only queues a rerun while the worker is busy.
			Operation = ModelSettings.SchemaUpdateSettings.UpdateDatabaseOperation; // line 724
			ShowAllTables = ModelSettings.SchemaUpdateSettings.ShowAllTables; // line 726
			if (Operation == Telerik.Data.Dsl.Schema.UpdateDatabaseOperation.Create) // line 727
			{ // line 728
				// The backing fields are set directly to avoid a second SetOperation and diff run;
				// the two notifications below update the radio buttons.
				shouldCreateDatabase = true; // line 729
				shouldMigrateDatabase = false; // line 731
			} // line 732
			else
			{ // line 733
				shouldCreateDatabase = false; // line 734
				shouldMigrateDatabase = true; // line 736
			} // line 737
			this.OnPropertyChanged("ShouldMigrateDatabase"); // line 739
			this.OnPropertyChanged("ShouldCreateDatabase"); // line 741
		} // line 742

		internal void BackgroundWorkerDoWork(object sender, System.ComponentModel.DoWorkEventArgs args) // line 744
		{ // line 744
			// This runs on a worker thread, yet it sets bound properties; it relies on WPF
			// marshalling PropertyChanged for scalar bindings.
			using (Telerik.OpenAccess.Common.UI.Utils.WaitingHelper waitic = new Telerik.OpenAccess.Common.UI.Utils.WaitingHelper()) // line 745
			{ // line 747
				IsTreeLoadingMessageVisible = true; // line 748
				TreeLoadingMessage = "Reading Database Schema..."; // line 749
				this.IsDataValid = false; // line 750
				// Read before the worker's tree is built; in Create mode this is an empty
				// container and in Migrate mode the cached live schema, or null when reading
				// failed.
				Telerik.OpenAccess.Metadata.MetadataContainer containerForChangeSet = BackendDatabaseModel; // line 751
				// Cleared on each run so that ModelForChangeSet falls back to actualModel unless
				// this run rebuilds the show-all-tables model.
				actualDefaultMappedModel = null; // line 752
				// EnableShowAllTables tracks Migrate mode, so a ShowAllTables value restored from
				// settings has no effect in Create mode.
				if (EnableShowAllTables && ShowAllTables) // line 753
				{ // line 754
					// The clone keeps ActualModel untouched, so turning show-all-tables off again
					// compares against the original model.
					Telerik.OpenAccess.Metadata.MetadataContainer actualModelClone = Telerik.OpenAccess.Metadata.MetadataWorker.CloneMetadataContainer(ActualModel); // line 755
					AddDefaultMappedTables(actualModelClone); // line 756
					actualDefaultMappedModel = actualModelClone; // line 757
				} // line 758
				// The database container is normalised the same way as the model in Initialize, so
				// only the case of the voa_version SQL type differs in neither.
				ProcessContainer(containerForChangeSet); // line 760
				TreeLoadingMessage = "Loading items..."; // line 761
				ProcessChangeSet(containerForChangeSet); // line 762
			} // line 763
		} // line 764

		private void AddDefaultMappedTables(Telerik.OpenAccess.Metadata.MetadataContainer actualModelClone) // line 766
		{ // line 766
			Telerik.OpenAccess.SPI.DefaultMappingSettings mappingSettings = new Telerik.OpenAccess.SPI.DefaultMappingSettings(); // line 767
			mappingSettings.Container = actualModelClone; // line 768
			mappingSettings.Settings = modelSettings.BackendConfigurationSettings.BackendConfiguration; // line 769
			Telerik.OpenAccess.Metadata.MetadataContainer defaultMappedContainer = Telerik.OpenAccess.Common.UI.DefaultMappingHelper.GetDefaultMappedContainer(mappingSettings); // line 770
			// Model table names are collected first so that only tables that exist solely in the
			// default mapping are appended. An existing model table with the same FullName always
			// wins over the default-mapped one.
			System.Collections.Generic.HashSet<string> mappedTablesNames = new System.Collections.Generic.HashSet<string>(System.Linq.Enumerable.Select<Telerik.OpenAccess.Metadata.Relational.MetaTable, string>(actualModelClone.Tables, delegate(Telerik.OpenAccess.Metadata.Relational.MetaTable t) // line 771
			{ // line 771
				return t.FullName; // line 771
			} // line 771
			)); // line 771
			foreach (Telerik.OpenAccess.Metadata.Relational.MetaTable metaTable in defaultMappedContainer.Tables) // line 772
			{ // line 773
				if (!mappedTablesNames.Contains(metaTable.FullName)) // line 774
				{ // line 775
					actualModelClone.Tables.Add(metaTable); // line 776
				} // line 777
			} // line 778
		} // line 780

		internal virtual void ProcessChangeSet(Telerik.OpenAccess.Metadata.MetadataContainer container) // line 782
		{ // line 782
			Telerik.OpenAccess.Metadata.ChangeSetWorker worker = new Telerik.OpenAccess.Metadata.ChangeSetWorker(); // line 783
			changeSet = worker.Create(container, ModelForChangeSet); // line 784
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveInterfaces(changeSet); // line 785
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveMetadataContainerChanges(changeSet); // line 786
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveViewPrimaryAndForeignKeyColumnChanges(changeSet); // line 787
			ProcessRelationalItemChanges(changeSet, container); // line 788
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveConstraintDifferences(changeSet); // line 789
			ShowOrHideHint(); // line 791
		} // line 792

		private void ShowOrHideHint() // line 794
		{ // line 794
			ShowHintChangeSetEntryVisitor.ShouldShowHint = false; // line 795
			if (ShouldCreateDatabase) // line 796
			{ // line 797
				ShowHintChangeSetEntryVisitor.SetupCreateDatabaseRules(); // line 798
			} // line 799
			else if (ShouldMigrateDatabase) // line 800
			{ // line 801
				ShowHintChangeSetEntryVisitor.SetupMigrateDatabaseRules(); // line 802
			} // line 803
			Telerik.OpenAccess.Metadata.ChangeSetWorker.TraverseChangeSetEntry(changeSet, ShowHintChangeSetEntryVisitor); // line 805
			ShouldShowHint = ShowHintChangeSetEntryVisitor.ShouldShowHint; // line 807
		} // line 808

		internal void OnRunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs args) // line 810
		{ // line 810
			try // line 811
			{ // line 812
				if (!args.Cancelled) // line 813
				{ // line 814
					// On failure the old tree is discarded rather than kept, so the page never
					// offers changes from a previous operation; with an empty list the finally
					// block leaves IsDataValid false.
					if (args.Error != null) // line 815
					{ // line 816
						changeSetModel = null; // line 817
						ChangeSetEntryItems = new System.Collections.Generic.List<Telerik.OpenAccess.Common.UI.ChangeSetEntryItem>(); // line 818
						this.IsDataValid = false; // line 819
					} // line 820
					else
					{ // line 821
						EndBackgroundDiff(args); // line 822
						// Reruns the diff when a settings change arrived while this run was in
						// progress, so the tree reflects the latest operation. The flag is cleared
						// first so the new run does not loop. A run that failed or was cancelled
						// does not consume the pending flag.
						if (RunWorker) // line 824
						{ // line 825
							RunWorker = false; // line 826
							RunBackgroundWorker(); // line 827
						} // line 828
					} // line 829
				} // line 830
			} // line 831
			catch (System.Exception caught) // line 833
			{ // line 834
				ShowError(caught.Message); // line 835
			} // line 836
			finally
			{ // line 837
				IsTreeLoadingMessageVisible = false; // line 839
				// IsDataValid is raised whenever a tree with items is present, including after a
				// caught exception, so the page can proceed exactly when there is something to
				// apply.
				if (changeEntryItems != null && changeEntryItems.Count != 0) // line 840
				{ // line 841
					this.IsDataValid = true; // line 842
				} // line 843
				// Command CanExecute states depend on the new tree, and WPF only re-queries them
				// on input unless asked to.
				System.Windows.Input.CommandManager.InvalidateRequerySuggested(); // line 845
			} // line 846
		} // line 847

		internal virtual void EndBackgroundDiff(System.ComponentModel.RunWorkerCompletedEventArgs e) // line 849
		{ // line 849
			SetupChangeSetModel(); // line 851
			System.Collections.Generic.List<Telerik.OpenAccess.Common.UI.ChangeSetEntryItem> list = new System.Collections.Generic.List<Telerik.OpenAccess.Common.UI.ChangeSetEntryItem>(); // line 853
			if (changeSetModel != null) // line 855
			{ // line 856
				changeSetModel.SortChildren(); // line 858
				System.Collections.Generic.IList<Telerik.OpenAccess.Common.UI.ChangeSetDetailItem> children = changeSetModel.Children; // line 860
				// Non-entry detail items are removed from the root so that only groups form the
				// top level of the tree.
				for (int index = children.Count - 1; index > -1; index--) // line 862
				{ // line 863
					Telerik.OpenAccess.Common.UI.ChangeSetEntryItem item = children[index] as Telerik.OpenAccess.Common.UI.ChangeSetEntryItem; // line 864
					if (item == null) // line 865
					{ // line 866
						children.RemoveAt(index); // line 867
					} // line 868
				} // line 871
				foreach (Telerik.OpenAccess.Common.UI.ChangeSetDetailItem item in children) // line 873
				{ // line 874
					Telerik.OpenAccess.Common.UI.ChangeSetEntryItem diffEntryItem = item as Telerik.OpenAccess.Common.UI.ChangeSetEntryItem; // line 876
					if (diffEntryItem != null) // line 877
					{ // line 878
						// Top-level groups open expanded so the user sees the changes without
						// extra clicks.
						diffEntryItem.IsExpanded = true; // line 879
						list.Add(diffEntryItem); // line 880
					} // line 881
				} // line 882
			} // line 883
			ChangeSetEntryItems = list; // line 885
			// An empty change list keeps the Next step disabled.
			this.IsDataValid = list.Count > 0; // line 887
		} // line 888

		internal void SetupChangeSetModel() // line 890
		{ // line 890
			// The tree is rebuilt on each run. RestoreUserState copies the check and expand state
			// from the previous tree, keyed by whatever ChangeSetEntryItemWorker matches on, so
			// the user's choices survive an option toggle.
			CreateChangeSetModelVisitor visitor = new CreateChangeSetModelVisitor(true); // line 891
			Telerik.OpenAccess.Metadata.ChangeSetWorker.TraverseChangeSetEntry(changeSet, visitor); // line 892
			Telerik.OpenAccess.Common.UI.ChangeSetEntryItem newChangeSetModel = visitor.ChangeSetModel; // line 893
			ChangeSetEntryItemWorker.RestoreUserState(changeSetModel, newChangeSetModel); // line 895
			if (EnableShowAllTables && ShowAllTables) // line 896
			{ // line 897
				// Runs the check command of only the first drop-table item under "Tables"; the
				// loop continues but takes no further action once the flag is set.
				UncheckTablesForDrop(newChangeSetModel, "Tables"); // line 898
			} // line 899
			// Must run before the top-level groups are hidden, although "Tables" itself stays
			// visible. Dropped items get the "< N/A >" database name at every depth.
			MarkItemsAsNotAvailable(newChangeSetModel, "Tables"); // line 901
			// Each call moves only the first matching top-level child to HiddenChildren, so the
			// items stay in the model but are not shown.
			MarkItemsAsHidden(newChangeSetModel, "Associations"); // line 903
			MarkItemsAsHidden(newChangeSetModel, "PersistentTypes"); // line 905
			MarkItemsAsHidden(newChangeSetModel, "StoredProcedures"); // line 907
			MarkItemsAsHidden(newChangeSetModel, "NameGenerator"); // line 909
			MarkItemsAsHidden(newChangeSetModel, "DefaultMapping"); // line 911
			// Disable Table Modifications
			System.Collections.Generic.IList<string> disableItems = new System.Collections.Generic.List<string> // line 913
			{ // line 916
				"FullName", "Name" // line 917
			}; // line 918
			// Hide Details for These Items
			System.Collections.Generic.IList<string> hideDetails = new System.Collections.Generic.List<string> // line 920
			{ // line 923
				"InsertProcedure", "DeleteProcedure", "UpdateProcedure" // line 924
			}; // line 925
			// Needs the final visible tree; hidden groups are no longer in Children and are not
			// visited.
			TraverseChangeSetModel(newChangeSetModel, disableItems, hideDetails); // line 929
			// Assigned last so the select, expand and collapse commands never act on a half-built
			// tree.
			this.changeSetModel = newChangeSetModel; // line 931
		} // line 932

		internal void MarkItemsAsHidden(Telerik.OpenAccess.Common.UI.ChangeSetEntryItem parentEntry, string databaseItemName) // line 934
		{ // line 934
			int index = parentEntry.Children.Count - 1; // line 935
			for (int position = index; position >= 0; position--) // line 937
			{ // line 938
				Telerik.OpenAccess.Common.UI.ChangeSetDetailItem entryItem = parentEntry.Children[position]; // line 939
				if (string.Equals(entryItem.DatabaseItemName, databaseItemName)) // line 940
				{ // line 941
					parentEntry.Children.RemoveAt(position); // line 942
					parentEntry.HiddenChildren.Add(entryItem); // line 943
					return; // line 944
				} // line 945
			} // line 946
		} // line 947

		internal void MarkItemsAsNotAvailable(Telerik.OpenAccess.Common.UI.ChangeSetEntryItem parentEntry, string databaseItemName) // line 949
		{ // line 949
			Telerik.OpenAccess.Common.UI.ChangeSetEntryItem entryItem = Telerik.OpenAccess.Common.UI.ChangeSetEntryItem.GetEntryFromParent(parentEntry, databaseItemName); // line 950
			if (entryItem != null) // line 951
			{ // line 952
				ProcessNotAvailableItems(entryItem); // line 953
			} // line 954
		} // line 955

		internal void ProcessNotAvailableItems(Telerik.OpenAccess.Common.UI.ChangeSetEntryItem currentSetEntryItem) // line 957
		{ // line 957
			if (currentSetEntryItem != null) // line 958
			{ // line 959
				foreach (Telerik.OpenAccess.Common.UI.ChangeSetDetailItem item in currentSetEntryItem.Children) // line 960
				{ // line 961
					if (item.Operation == Telerik.OpenAccess.Metadata.ChangeType.Delete) // line 962
					{ // line 963
						item.DatabaseItemName = "< N/A >"; // line 964
					} // line 965
					Telerik.OpenAccess.Common.UI.ChangeSetEntryItem childItem = item as Telerik.OpenAccess.Common.UI.ChangeSetEntryItem; // line 967
					ProcessNotAvailableItems(childItem); // line 968
				} // line 969
			} // line 970
		} // line 971

		internal void UncheckTablesForDrop(Telerik.OpenAccess.Common.UI.ChangeSetEntryItem parentEntry, string databaseItemName) // line 973
		{ // line 973
			Telerik.OpenAccess.Common.UI.ChangeSetEntryItem entryItem = Telerik.OpenAccess.Common.UI.ChangeSetEntryItem.GetEntryFromParent(parentEntry, databaseItemName); // line 974
			if (entryItem != null) // line 975
			{ // line 976
				bool firstDropTable = false; // line 977
				foreach (Telerik.OpenAccess.Common.UI.ChangeSetDetailItem item in entryItem.Children) // line 979
				{ // line 980
					if (item.Operation == Telerik.OpenAccess.Metadata.ChangeType.Delete && !firstDropTable) // line 981
					{ // line 982
						item.CheckedChangedCommand.Execute(item); // line 983
						firstDropTable = true; // line 984
					} // line 985
				} // line 986
			} // line 987
		} // line 988

		internal void TraverseChangeSetModel(Telerik.OpenAccess.Common.UI.ChangeSetEntryItem parentEntry, System.Collections.Generic.IList<string> itemsToDisable, System.Collections.Generic.IList<string> itemsDetailsToHide) // line 990
		{ // line 990
			// A null or empty disable list skips the whole pass, including detail hiding and check
			// box rules.
			if (parentEntry == null || itemsToDisable == null || itemsToDisable.Count == 0) // line 991
			{ // line 992
				return; // line 993
			} // line 994
			System.Collections.Generic.Stack<Telerik.OpenAccess.Common.UI.ChangeSetDetailItem> stack = new System.Collections.Generic.Stack<Telerik.OpenAccess.Common.UI.ChangeSetDetailItem>(); // line 996
			stack.Push(parentEntry); // line 997
			// Items under these groups may only be toggled when they are additions, which
			// ChangeCheckBoxState enforces.
			System.Collections.Generic.IList<string> relationalItems = new System.Collections.Generic.List<string> { "Columns", "Constraints", "Indexes" }; // line 998

			while (stack.Count > 0) // line 1002
			{ // line 1003
				Telerik.OpenAccess.Common.UI.ChangeSetEntryItem item = stack.Pop() as Telerik.OpenAccess.Common.UI.ChangeSetEntryItem; // line 1004
				if (item != null) // line 1005
				{ // line 1006
					if (ContainsEntryItem(itemsToDisable, item)) // line 1007
					{ // line 1008
						item.IsCheckBoxEnabled = false; // line 1009
					} // line 1010
					else
					{ // line 1011
						// Explicitly re-enables the check box so that state restored from an
						// earlier tree cannot leave other items disabled.
						item.IsCheckBoxEnabled = true; // line 1012
					} // line 1013
					if (ContainsEntryItem(itemsDetailsToHide, item)) // line 1015
					{ // line 1016
						HideItemDetails(item); // line 1017
					} // line 1018
					// An index group whose children are all deletions (or that has no children) is
					// hidden from its parent. The traversal still pushes the group's children, so
					// they are still processed even when the group is no longer shown.
					if (ContainsEntryItemForRemoval(item)) // line 1020
					{ // line 1021
						Telerik.OpenAccess.Common.UI.ChangeSetEntryItem grandParent = item.Parent; // line 1022
						MarkItemsAsHidden(grandParent, "Indexes"); // line 1023
					} // line 1024
					ChangeCheckBoxState(relationalItems, item); // line 1026
					foreach (Telerik.OpenAccess.Common.UI.ChangeSetDetailItem child in item.Children) // line 1028
					{ // line 1029
						stack.Push(child); // line 1030
					} // line 1031
				} // line 1032
			} // line 1033
		} // line 1034

		internal void ChangeCheckBoxState(System.Collections.Generic.IList<string> relationalItems, Telerik.OpenAccess.Common.UI.ChangeSetEntryItem currentItem) // line 1036
		{ // line 1036
			Telerik.OpenAccess.Common.UI.ChangeSetEntryItem parent = currentItem.Parent; // line 1037
			// A non-add child of a column, constraint or index group cannot be toggled on its own.
			if (parent != null && relationalItems.Contains(parent.DatabaseItemName) && currentItem.Operation != Telerik.OpenAccess.Metadata.ChangeType.Add) // line 1038
			{ // line 1039
				currentItem.IsCheckBoxEnabled = false; // line 1040
				return; // line 1041
			} // line 1042
			if (relationalItems.Contains(currentItem.DatabaseItemName) || relationalItems.Contains(currentItem.ModelItemName)) // line 1044
			{ // line 1045
				// A group with no children stays enabled. A group whose children include any
				// addition also stays enabled, so the name allNew is true only when none of the
				// children is an addition.
				bool allNew = currentItem.Children.Count != 0; // line 1046
				foreach (Telerik.OpenAccess.Common.UI.ChangeSetDetailItem child in currentItem.Children) // line 1048
				{ // line 1049
					if (child.Operation == Telerik.OpenAccess.Metadata.ChangeType.Add) // line 1050
					{ // line 1051
						allNew = false; // line 1052
						break; // line 1053
					} // line 1054
				} // line 1055
				if (allNew) // line 1057
				{ // line 1058
					currentItem.IsCheckBoxEnabled = false; // line 1059
				} // line 1060
			} // line 1061
		} // line 1062

		internal bool ContainsEntryItem(System.Collections.Generic.IList<string> itemNames, Telerik.OpenAccess.Common.UI.ChangeSetEntryItem entryItem) // line 1064
		{ // line 1064
			if (itemNames == null || entryItem == null) // line 1065
			{ // line 1066
				return false; // line 1067
			} // line 1068
			return itemNames.Contains(entryItem.DatabaseItemName) || itemNames.Contains(entryItem.ModelItemName); // line 1070
		} // line 1071

		internal bool ContainsEntryItemForRemoval(Telerik.OpenAccess.Common.UI.ChangeSetEntryItem entryItem) // line 1073
		{ // line 1073
			if (entryItem == null) // line 1074
			{ // line 1075
				return false; // line 1076
			} // line 1077
			// This throws when ModelItemName is null.
			if (entryItem.ModelItemName.Equals("Indexes")) // line 1078
			{ // line 1079
				foreach (Telerik.OpenAccess.Common.UI.ChangeSetDetailItem item in entryItem.Children) // line 1080
				{ // line 1081
					if (item != null && item.Operation != Telerik.OpenAccess.Metadata.ChangeType.Delete) // line 1082
					{ // line 1083
						return false; // line 1084
					} // line 1085
				} // line 1086
				return true; // line 1087
			} // line 1088
			return false; // line 1089
		} // line 1090

		internal void HideItemDetails(Telerik.OpenAccess.Common.UI.ChangeSetEntryItem entryItem) // line 1092
		{ // line 1092
			if (entryItem == null) // line 1093
			{ // line 1094
				return; // line 1095
			} // line 1096
			// Moves children backwards so HiddenChildren receives them in reverse order.
			for (int i = entryItem.Children.Count - 1; i >= 0; i--) // line 1098
			{ // line 1099
				entryItem.HiddenChildren.Add(entryItem.Children[i]); // line 1100
				entryItem.Children.RemoveAt(i); // line 1101
			} // line 1102
		} // line 1103

		internal virtual Telerik.OpenAccess.Metadata.MetadataContainer GetBackendDatabaseModel() // line 1105
		{ // line 1105
			// Without a connection string the live database is treated as empty, which makes
			// Migrate behave like Create.
			if (ModelSettings != null && !string.IsNullOrEmpty(ModelSettings.AppConfigConnectionString)) // line 1106
			{ // line 1107
				return GetDatabaseSchema(); // line 1108
			} // line 1109
			return new Telerik.OpenAccess.Metadata.MetadataContainer(); // line 1111
		} // line 1112

		internal virtual Telerik.OpenAccess.Metadata.MetadataContainer GetDatabaseSchema() // line 1114
		{ // line 1114
			Telerik.OpenAccess.SPI.ISchemaReader reader = CreateSchemaReader(); // line 1115
			if (reader != null) // line 1116
			{ // line 1117
				Telerik.OpenAccess.Database database = null; // line 1118
				try // line 1119
				{ // line 1120
					string connectionString = ModelSettings.AppConfigConnectionString; // line 1121
					Telerik.OpenAccess.BackendConfiguration currentConfig = ModelSettings.BackendConfigurationSettings.BackendConfiguration; // line 1122
					// This sets OnlyMetadata on the shared BackendConfiguration object from the
					// model settings, not on a copy, so the flag stays set afterwards.
					currentConfig.Runtime.OnlyMetadata = true; // line 1123
					// The Database is opened only to check that the target exists and to offer to
					// create it. It is disposed before the schema is read through the separate
					// reader.
					database = Telerik.OpenAccess.Database.Get(connectionString, currentConfig, new Telerik.OpenAccess.Metadata.MetadataContainer()); // line 1124
					if (database != null) // line 1125
					{ // line 1126
						Telerik.OpenAccess.ISchemaHandler handler = database.GetSchemaHandler(); // line 1127
						if (handler != null) // line 1128
						{ // line 1129
							// When the user cancels, or creation fails, the schema read below
							// still runs against the missing database, and its exception surfaces
							// through BackendDatabaseModel.
							if (!handler.DatabaseExists()) // line 1130
							{ // line 1131
								System.Windows.MessageBoxResult result = System.Windows.MessageBox.Show("The database you are trying to reach does not exist or you do not have permissions to access it. Do you want to create it?", "Create database?", System.Windows.MessageBoxButton.OKCancel); // line 1132
								if (result == System.Windows.MessageBoxResult.OK) // line 1133
								{ // line 1134
									try // line 1135
									{ // line 1136
										handler.CreateDatabase(); // line 1137
									} // line 1138
									catch (System.Exception caught) // line 1139
									{ // line 1140
										ShowError(caught.Message); // line 1141
									} // line 1142
								} // line 1143
							} // line 1144
						} // line 1145
					} // line 1146
				} // line 1147
				finally
				{ // line 1148
					if (database != null) // line 1149
					{ // line 1150
						database.Dispose(); // line 1151
						database = null; // line 1152
					} // line 1153
				} // line 1154
				// The read is limited to the schemas named in the model, so tables in other
				// schemas never appear as drops. An empty array is passed when the model lists
				// none.
				string[] schemas = GetSchemas(ActualModel); // line 1156
				Telerik.OpenAccess.SPI.SchemaReadParameters schemaReadParameters = new Telerik.OpenAccess.SPI.SchemaReadParameters(schemas); // line 1157
				schemaReadParameters.TablesAndViews = true; // line 1158
				schemaReadParameters.StoredProcedures = true; // line 1159
				schemaReadParameters.Indexes = true; // line 1160
				schemaReadParameters.Constraints = true; // line 1161
				schemaReadParameters.UserDefinedTypes = true; // line 1162
				Telerik.OpenAccess.Metadata.MetadataContainer container = reader.GetSchema(schemaReadParameters); // line 1164
				// The reader does not flag join tables itself, and ProcessTableChangeEntry relies
				// on IsJoinTable to keep unmapped join tables.
				Telerik.OpenAccess.Metadata.MetadataWorker.SetIsJoinTableValueForTables(container); // line 1165
				return container; // line 1167
			} // line 1168
			return null; // line 1169
		} // line 1170

		internal string[] GetSchemas(Telerik.OpenAccess.Metadata.MetadataContainer container) // line 1172
		{ // line 1172
			if (container == null || container.Schemas == null) // line 1173
			{ // line 1174
				// An empty array is returned for a missing container or schema list, which the
				// reader receives as no schema restriction from the model.
				return new string[0]; // line 1175
			} // line 1176
			System.Collections.Generic.IList<string> manuElemArray = container.Schemas; // line 1178
			int count = manuElemArray.Count; // line 1180
			string[] schemaArray = new string[count]; // line 1181
			for (int i = 0; i < count; i++) // line 1182
			{ // line 1183
				schemaArray[i] = manuElemArray[i]; // line 1184
			} // line 1185
			return schemaArray; // line 1187
		} // line 1188

		internal Telerik.OpenAccess.SPI.ISchemaReader CreateSchemaReader() // line 1190
		{ // line 1190
			if (modelSettings == null) // line 1191
			{ // line 1192
				return null; // line 1193
			} // line 1194
			return GetSchemaReader(); // line 1196
		} // line 1197

		internal virtual void RunBackgroundWorker() // line 1199
		{ // line 1199
			diffBgWorker.RunWorkerAsync(); // line 1200
		} // line 1201

		internal virtual Telerik.OpenAccess.SPI.ISchemaReader GetSchemaReader() // line 1203
		{ // line 1203
			return Telerik.VS.Data.Design.CommonHelpers.SchemaReaderHelper.GetReaderFromModelSettings(project, modelSettings); // line 1204
		} // line 1205

		internal override void InitializeTooltips() // line 1207
		{ // line 1207
			createDatabaseDescription = new Telerik.OpenAccess.Common.UI.TooltipData("Create Database", "Generates data definition language (DDL) for creating a database from an existing conceptual model."); // line 1208
			migrateDatabaseDescription = new Telerik.OpenAccess.Common.UI.TooltipData("Migrate Database", "Generates data definition language (DDL) for updating(migrating) an existing database."); // line 1209
			dropTablesInDatabaseDescription = new Telerik.OpenAccess.Common.UI.TooltipData("Allow table removal", "Add drop table actions to the list of possible changes to the database. The removals will be disabled by default and have to be enabled for each table separately.\n\nWARNING: The remove action will irreversibly delete all the data in the selected tables!"); // line 1210
		} // line 1211

		internal void ProcessRelationalItemChanges(Telerik.OpenAccess.Metadata.ChangeSetEntry changeSet, Telerik.OpenAccess.Metadata.MetadataContainer container) // line 1213
		{ // line 1213
			// Remove Changes for Defined Storage
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveChangeSetEntry(changeSet, Telerik.OpenAccess.Metadata.MetadataConstants.DefinedStorage); // line 1215
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveChangeSetEntry(changeSet, Telerik.OpenAccess.Metadata.MetadataConstants.Column); // line 1217
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveChangeSetEntry(changeSet, Telerik.OpenAccess.Metadata.MetadataConstants.Constraint); // line 1219
			// When all tables are not shown, drop entries are removed for every table in the
			// database container, so Migrate only adds or alters. When they are shown, only
			// reserved tables are removed and the other drops stay.
			if (!ShowAllTables) // line 1221
			{ // line 1222
				Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveChangeSetEntry<Telerik.OpenAccess.Metadata.Relational.MetaTable>(container.Tables, changeSet, new Telerik.OpenAccess.Metadata.MetaTableComparer(), Telerik.OpenAccess.Metadata.ChangeType.Delete, Telerik.OpenAccess.Metadata.MetadataConstants.Table); // line 1224
			} // line 1232
			else
			{ // line 1233
				Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveReservedTablesFromChangeEntry(container, changeSet); // line 1234
			} // line 1236
			// Runs after the table drop filter so that ProcessTableChangeEntry only sees the table
			// entries that remain.
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveChangeSetEntries(changeSet, Telerik.OpenAccess.Metadata.MetadataConstants.Table, new System.Action<Telerik.OpenAccess.Metadata.ChangeSetEntry>(ProcessTableChangeEntry)); // line 1238
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveChangeSetEntry<Telerik.OpenAccess.Metadata.Relational.MetaIndex>(container.Indexes, changeSet, new Telerik.OpenAccess.Metadata.MetaIndexComparer(), Telerik.OpenAccess.Metadata.ChangeType.Delete, Telerik.OpenAccess.Metadata.MetadataConstants.Index); // line 1241
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveChangeSetEntry<Telerik.OpenAccess.Metadata.Relational.MetaConstraint>(container.Constraints, changeSet, new Telerik.OpenAccess.Metadata.MetaConstraintComparer(), Telerik.OpenAccess.Metadata.ChangeType.Delete, Telerik.OpenAccess.Metadata.MetadataConstants.Constraint); // line 1247
			// Stored procedure additions present in the database container are removed. The next
			// call then removes every remaining procedure entry that is a deletion or that is not
			// default-mapped.
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveChangeSetEntry<Telerik.OpenAccess.Metadata.Relational.MetaStoredProcedure>(container.StoredProcedures, changeSet, new Telerik.OpenAccess.Metadata.MetaStoredProcedureComparer(), Telerik.OpenAccess.Metadata.ChangeType.Add, Telerik.OpenAccess.Metadata.MetadataConstants.Procedure); // line 1252
			RemoveChangeSetEntry(changeSet, Telerik.OpenAccess.Metadata.MetadataConstants.Procedure, new Telerik.Data.Dsl.DslPackage.CanRemoveChangeSetEntryDelegate(CanRemoveStoredProcedure)); // line 1255
		} // line 1257

		internal static void RemoveChangeSetEntry(Telerik.OpenAccess.Metadata.ChangeSetEntry parentEntry, Telerik.OpenAccess.Metadata.MetadataConstants attributeKey, Telerik.Data.Dsl.DslPackage.CanRemoveChangeSetEntryDelegate canRemoveEntryItem) // line 1259
		{ // line 1259
			Telerik.OpenAccess.Metadata.ChangeSetEntry changeEntryItem = Telerik.OpenAccess.Metadata.ChangeSetWorker.FindChangeEntryByAttributeKey(parentEntry, attributeKey); // line 1261
			if (changeEntryItem == null) // line 1262
			{ // line 1263
				return; // line 1264
			} // line 1265
			int count = changeEntryItem.ChildrenChanges.Count; // line 1267
			// Iterates backwards so that RemoveAt does not shift indexes that have not been
			// visited yet.
			for (int i = count - 1; i > -1; i--) // line 1268
			{ // line 1269
				Telerik.OpenAccess.Metadata.ChangeSetEntry entryItem = changeEntryItem.ChildrenChanges[i]; // line 1270
				if (canRemoveEntryItem(entryItem)) // line 1271
				{ // line 1272
					changeEntryItem.ChildrenChanges.RemoveAt(i); // line 1273
				} // line 1274
			} // line 1275
			// Cleanup Metadata Containter Diff Entry 
			if (changeEntryItem.ChildrenChanges.Count == 0) // line 1278
			{ // line 1279
				parentEntry.ChildrenChanges.Remove(changeEntryItem); // line 1280
			} // line 1281
		} // line 1282

		internal static bool IsClassMappedToMetaView(Telerik.OpenAccess.Metadata.ChangeSetEntry entryItem) // line 1284
		{ // line 1284
			Telerik.OpenAccess.Metadata.MetaPersistentType persistentType = entryItem.FromItem as Telerik.OpenAccess.Metadata.MetaPersistentType; // line 1285
			if (persistentType != null && persistentType.Table is Telerik.OpenAccess.Metadata.Relational.MetaView) // line 1286
			{ // line 1287
				return true; // line 1288
			} // line 1289
			return false; // line 1290
		} // line 1291

		/// <summary>
		/// Keeps a procedure entry only when it is an add or change of a default-mapped procedure.
		/// Entries whose FromItem is not a stored procedure are never removed.
		/// </summary>
		internal static bool CanRemoveStoredProcedure(Telerik.OpenAccess.Metadata.ChangeSetEntry entryItem) // line 1293
		{ // line 1293
			Telerik.OpenAccess.Metadata.Relational.MetaStoredProcedure procedure = entryItem.FromItem as Telerik.OpenAccess.Metadata.Relational.MetaStoredProcedure; // line 1294
			return procedure != null && (entryItem.ChangeType == Telerik.OpenAccess.Metadata.ChangeType.Delete || !procedure.UseDefaultMapping); // line 1296
		} // line 1298

		internal static void ProcessTableChangeEntry(Telerik.OpenAccess.Metadata.ChangeSetEntry tableEntry) // line 1300
		{ // line 1300
			Telerik.OpenAccess.Metadata.ChangeSetEntry grandParent = tableEntry.Parent; // line 1301
			// The model container is expected two levels up from the table entry (table entry,
			// then its grouping entry, then the container entry); when that chain is shorter, the
			// table is kept and only pruned.
			if (grandParent != null && grandParent.Parent != null) // line 1302
			{ // line 1303
				Telerik.OpenAccess.Metadata.MetadataContainer parent = grandParent.Parent.FromItem as Telerik.OpenAccess.Metadata.MetadataContainer; // line 1304
				Telerik.OpenAccess.Metadata.Relational.MetaTable changeTable = tableEntry.FromItem as Telerik.OpenAccess.Metadata.Relational.MetaTable; // line 1305
				if (changeTable != null && parent != null) // line 1306
				{ // line 1307
					bool isMapped = Telerik.OpenAccess.Metadata.MetadataWorker.IsMapped(changeTable, parent); // line 1308
					if (!isMapped && !changeTable.IsJoinTable) // line 1309
					{ // line 1310
						// The entry is located by reference in the grandparent's list, so it must
						// still be a direct child of grandParent at this point.
						int index = grandParent.ChildrenChanges.IndexOf(tableEntry); // line 1311
						// Only a table that is neither mapped to a persistent type of the model
						// container nor a join table is dropped from the change set, and the
						// return skips all the column, constraint and detail pruning below because
						// the entry is gone.
						grandParent.ChildrenChanges.RemoveAt(index); // line 1312
						return;
					} // line 1313
				} // line 1314
			} // line 1315
			// Remove Changes for Columns
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveChangeSetEntries(tableEntry, Telerik.OpenAccess.Metadata.MetadataConstants.RelationalColumns, new System.Action<Telerik.OpenAccess.Metadata.ChangeSetEntry>(Telerik.Data.Dsl.DslPackage.UpdateDatabaseSetupViewModel.ProcessColumnChangeEntry)); // line 1317
			// Remove Changes for Constraints
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveChangeSetEntries(tableEntry, Telerik.OpenAccess.Metadata.MetadataConstants.Constraint, new System.Action<Telerik.OpenAccess.Metadata.ChangeSetEntry>(Telerik.Data.Dsl.DslPackage.UpdateDatabaseSetupViewModel.ProcessConstraintChangeEntry)); // line 1318
			// Remove Changes From Detail Entry
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(tableEntry, Telerik.OpenAccess.Metadata.MetadataConstants.uniqueconstraint); // line 1319
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(tableEntry, Telerik.OpenAccess.Metadata.MetadataConstants.UniqueIndex); // line 1320
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(tableEntry, Telerik.OpenAccess.Metadata.MetadataConstants.Changes); // line 1321
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(tableEntry, Telerik.OpenAccess.Metadata.MetadataConstants.PersistentTypes); // line 1323
			// Remove Attribute Changes from TableData
			Telerik.Data.Dsl.DslPackage.UpdateDatabaseSetupViewModel.ProcessProcedureMappingChangeEntry(tableEntry, Telerik.OpenAccess.Metadata.MetadataConstants.ProcedureForDelete); // line 1324
			Telerik.Data.Dsl.DslPackage.UpdateDatabaseSetupViewModel.ProcessProcedureMappingChangeEntry(tableEntry, Telerik.OpenAccess.Metadata.MetadataConstants.ProcedureForInsert); // line 1325
			Telerik.Data.Dsl.DslPackage.UpdateDatabaseSetupViewModel.ProcessProcedureMappingChangeEntry(tableEntry, Telerik.OpenAccess.Metadata.MetadataConstants.ProcedureForUpdate); // line 1326
		} // line 1327

		internal static void ProcessColumnChangeEntry(Telerik.OpenAccess.Metadata.ChangeSetEntry columnEntry) // line 1329
		{ // line 1329
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(columnEntry, Telerik.OpenAccess.Metadata.MetadataConstants.IsNullable); // line 1331
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(columnEntry, Telerik.OpenAccess.Metadata.MetadataConstants.DefinedStorage); // line 1333
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(columnEntry, Telerik.OpenAccess.Metadata.MetadataConstants.OmitFromInsert); // line 1335
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(columnEntry, Telerik.OpenAccess.Metadata.MetadataConstants.OmitFromUpdate); // line 1337
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(columnEntry, Telerik.OpenAccess.Metadata.MetadataConstants.Changes); // line 1339
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(columnEntry, Telerik.OpenAccess.Metadata.MetadataConstants.PersistentTypes); // line 1341
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(columnEntry, Telerik.OpenAccess.Metadata.MetadataConstants.ReferencedColumn); // line 1343
			Telerik.OpenAccess.Metadata.ChangeSetWorker.RemoveDetailEntry(columnEntry, Telerik.OpenAccess.Metadata.MetadataConstants.SqlName); // line 1345
		} // line 1347

		internal static void ProcessConstraintChangeEntry(Telerik.OpenAccess.Metadata.ChangeSetEntry constraintEntry) // line 1349
		{ // line 1349
			// Only deleted constraints are pruned; added and changed ones stay in the change set.
			if (constraintEntry == null || constraintEntry.ChangeType != Telerik.OpenAccess.Metadata.ChangeType.Delete || constraintEntry.Parent == null) // line 1351
			{ // line 1352
				return; // line 1353
			} // line 1354
			constraintEntry.Parent.ChildrenChanges.Remove(constraintEntry); // line 1356
		} // line 1357

		internal static void ProcessProcedureMappingChangeEntry(Telerik.OpenAccess.Metadata.ChangeSetEntry parentEntry, Telerik.OpenAccess.Metadata.MetadataConstants attributeKey) // line 1359
		{ // line 1359
			Telerik.OpenAccess.Metadata.ChangeSetEntry changeEntryItem = Telerik.OpenAccess.Metadata.ChangeSetWorker.FindChangeEntryByAttributeKey(parentEntry, attributeKey); // line 1360
			if (changeEntryItem == null) // line 1361
			{ // line 1362
				return; // line 1363
			} // line 1364
			int count = changeEntryItem.Changes.Count; // line 1365
			for (int i = count - 1; i >= 0; i--) // line 1366
			{ // line 1367
				Telerik.OpenAccess.Metadata.IMetaItemAttribute attribute = changeEntryItem.Changes[i].Attribute; // line 1368
				// Only the nested "Changes" attributes are stripped from the procedure mapping
				// entries; other attribute differences remain visible.
				if (attribute != null && attribute.Key == Telerik.OpenAccess.Metadata.MetadataConstants.Changes) // line 1369
				{ // line 1370
					changeEntryItem.Changes.RemoveAt(i); // line 1371
				} // line 1372
			} // line 1373
		} // line 1374

		internal static void ProcessContainer(Telerik.OpenAccess.Metadata.MetadataContainer container) // line 1376
		{ // line 1376
			if (container == null) // line 1377
			{ // line 1378
				return; // line 1379
			} // line 1380
			// Make sure to update the sql types to lower case to avoid unnecessery changes caused by differences in sql type cases (could be a case in Oracle)
			foreach (Telerik.OpenAccess.Metadata.Relational.MetaTable table in container.Tables) // line 1382
			{ // line 1383
				// This is far too specific but it is what it takes to workaround the 'VOA_VERSION' -> 'voa_version' autogenerated change in the model (could be done due to database case sensetivity)
				Telerik.OpenAccess.Metadata.Relational.MetaColumn versionColumn = Telerik.OpenAccess.Metadata.EnumerableHelper.FirstOrDefault<Telerik.OpenAccess.Metadata.Relational.MetaColumn>(table.Columns, (Telerik.OpenAccess.Metadata.Relational.MetaColumn x) => string.Equals(x.Name, "voa_version")); // line 1384
				if (versionColumn != null && !string.IsNullOrEmpty(versionColumn.SqlType)) // line 1385
				{ // line 1386
					versionColumn.SqlType = versionColumn.SqlType.ToLowerInvariant(); // line 1387
				} // line 1388
			} // line 1389
		} // line 1391

		private void ToggleChangeSetEntryItemCollapseState(object item) // line 1393
		{ // line 1393
			Telerik.OpenAccess.Common.UI.ChangeSetEntryItem entryItem = item as Telerik.OpenAccess.Common.UI.ChangeSetEntryItem; // line 1394
			if (entryItem != null) // line 1395
			{ // line 1396
				bool oldState = entryItem.IsExpanded; // line 1397
				entryItem.IsExpanded = !oldState; // line 1398
			} // line 1399
		} // line 1400

		private void ToggleChangeSetEntryItemState(object item) // line 1402
		{ // line 1402
			Telerik.OpenAccess.Common.UI.ChangeSetDetailItem entryItem = item as Telerik.OpenAccess.Common.UI.ChangeSetDetailItem; // line 1403
			if (entryItem != null) // line 1404
			{ // line 1405
				bool newState = !entryItem.IsChecked; // line 1406
				entryItem.IsChecked = newState; // line 1407
				// The new state is pushed to both the parents and the children so that a group's
				// check box stays consistent with its items.
				entryItem.CheckParents(newState); // line 1408
				entryItem.CheckChildren(newState); // line 1409
			} // line 1410
		} // line 1411
	}
}
