/*
 * Declares file-based project persistence. A ProjectModel can be saved under a file name, loaded
 * back by file name, or created new for a user.
 */
using System;
using BrireBex.Models;

namespace BrireBex.Abstract
{
    internal interface IProjectFileStore
    {
        void SaveProject(ProjectModel project, Guid userId, string fileName);
        ProjectModel LoadProject(string fileName);
        ProjectModel NewProject(Guid userId);
    }
}
