/*
 * Commands of a sequence editor: advancing rows by status, editing rows and using the clipboard,
 * and starting, loading and saving a sequence.
 */
namespace Belrador.Common.Modules.Sequence.ViewModels
{
    using Belrador.MVVM.Commands;

    public interface ISequenceViewModelCommands
    {
        /// <summary>
        /// Each Advance command is named after a SequenceStatus value: Blank, Canceled, Queue
        /// (spelled Que here), Repeat and Skipped.
        /// </summary>
        BelradorCommand AdvanceBlankCommand { get; }
        
        BelradorCommand AdvanceCanceledCommand { get; }
        
        BelradorCommand AdvanceQueCommand { get; }
        
        BelradorCommand AdvanceRepeatCommand { get; }

        BelradorCommand AdvanceSkippedCommand { get; }

        /// <summary>
        /// Append, Insert, Delete, Cut, Copy, Paste and FillAndIncrement act on rows; StartEdit and
        /// EndEdit pair up around an edit.
        /// </summary>
        BelradorCommand AppendCommand { get; }

        BelradorCommand CopyCommand { get; }

        BelradorCommand CutCommand { get; }

        BelradorCommand DeleteCommand { get; }

        BelradorCommand EndEditCommand { get; }

        BelradorCommand FillAndIncrementCommand { get; }

        BelradorCommand InsertCommand { get; }

        BelradorCommand NewCommand { get; }

        BelradorCommand PasteCommand { get; }

        BelradorCommand StartEditCommand { get; }
        
        BelradorCommand LoadCommand { get; }
        
        BelradorCommand SaveCommand { get; }
    }
}
