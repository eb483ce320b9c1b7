/*
 * Declares file save, load and new-project actions keyed by user id. Unlike IProjectFileStore,
 * none of them takes or returns a ProjectModel.
 */
using System;

namespace BrireBex.Abstract
{
    internal interface IProjectFileStoreManager
    {
        void SaveProject(Guid userId, string fileName);
        void LoadProject(Guid userId, string fileName);
        void NewProject(Guid userId);
    }
}
