#!/bin/bash
# Starts db2nmpcfg.exe under Mono against a Windows-style .NET install laid out inside the driver's
# install root, never against /etc/mono.
#   usage: [DB2PATH=<install root>] db2nmpcfg.sh [db2nmpcfg options]
# The install root is the folder above bin/ (default: out/ beside this script's folder); it is also
# the DB2PATH the program uses. Before each run this script seeds, where still missing:
#   <root>/registry/                    Mono's emulated registry (MONO_REGISTRY_PATH), HKLM:
#       SOFTWARE\Microsoft\.NETFramework  InstallRoot = <root>/Microsoft.NET/Framework/,
#                                         subkeys POLICY\v2.0, POLICY\v4.0
#       SOFTWARE\IBM\DB2\InstalledCopies  DefaultClientInterfaceCopy = db2copy1, subkey db2copy1
#                                         with "DB2 Path Name" = <root>, so this copy is the
#                                         default one and the generic entries are written too
#   <root>/Microsoft.NET/Framework/v2.0.50727/CONFIG/machine.config  copy of /etc/mono/2.0's
#   <root>/Microsoft.NET/Framework/v4.0.30319/CONFIG/machine.config  copy of /etc/mono/4.5's
# Mono keeps registry key names in lower case, so the copy name is lower case throughout.
# The exit code is the program's (EXITRC, 8 bits: -11 shows as 245).

root="${DB2PATH:-$(cd "$(dirname "$0")/.." && pwd)/out}"
root="$(cd "$root" && pwd)" || exit 1
if [ ! -f "$root/bin/db2nmpcfg.exe" ]; then
    echo "db2nmpcfg.sh: $root/bin/db2nmpcfg.exe not found (build it first)" >&2
    exit 1
fi

export DB2PATH="$root"
export MONO_REGISTRY_PATH="$root/registry"
export MONO_IOMAP=all

fw="$root/Microsoft.NET/Framework"
hklm="$MONO_REGISTRY_PATH/LocalMachine"

xmlesc() { sed -e 's/&/\&amp;/g' -e 's/</\&lt;/g' -e 's/>/\&gt;/g' <<< "$1"; }

# seedvalue <key dir> <value name> <string value>: writes the key's values.xml if it has none
seedvalue() {
    mkdir -p "$1"
    [ -f "$1/values.xml" ] && return
    printf '<values>\n<value name="%s"\ntype="string">%s</value>\n</values>\n' \
        "$(xmlesc "$2")" "$(xmlesc "$3")" > "$1/values.xml"
}

seedvalue "$hklm/software/microsoft/.netframework" InstallRoot "$fw/"
for v in "v2.0.50727 v2.0 /etc/mono/2.0/machine.config" "v4.0.30319 v4.0 /etc/mono/4.5/machine.config"; do
    read -r dir policy src <<< "$v"
    [ -f "$src" ] || continue
    mkdir -p "$fw/$dir/CONFIG" "$hklm/software/microsoft/.netframework/policy/$policy"
    [ -f "$fw/$dir/CONFIG/machine.config" ] || cp "$src" "$fw/$dir/CONFIG/machine.config"
done
seedvalue "$hklm/software/ibm/db2/installedcopies" DefaultClientInterfaceCopy db2copy1
seedvalue "$hklm/software/ibm/db2/installedcopies/db2copy1" "DB2 Path Name" "$root"

exec mono "$root/bin/db2nmpcfg.exe" "$@"
